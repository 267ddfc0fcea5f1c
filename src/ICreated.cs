/// <summary>
/// Contract for types that expose a single parameterless Created callback.
/// </summary>
public interface ICreated
{
    void Created();
}
