public interface IDeepCloneable<T>
{
    T DeepClone();
}
