/// <summary>
/// Plain pair of min and max values of any type; the constructor stores them as given and does not
/// check their order.
/// </summary>
public class Range<T>
{

    public T min;
    public T max;

    public Range(T minimum, T maximum)
    {
        min = minimum;
        max = maximum;
    }
}
