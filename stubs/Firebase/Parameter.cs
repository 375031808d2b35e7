// Stand-in for Firebase Analytics: one named event parameter.
namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string name;
        internal readonly object value;

        public Parameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// Firebase also accepts double values; not here.
        /// </summary>
        public Parameter(string name, long value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
