// Stand-in for Firebase (not Firebase itself): the dependency check always finds what it needs.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp
    {
        /// <summary>
        /// Completes after the call has returned: on the caller's frame loop when it has one.
        /// </summary>
        public static async Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            await Task.Yield();
            return DependencyStatus.Available;
        }
    }
}
