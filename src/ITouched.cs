/// <summary>
/// Anything a tap acts on; PlayerClickerController calls Touched on the object under the tap.
/// </summary>
public interface ITouched
{
    void Touched();
}
