/// <summary>A screen with inner pages: Backwards() goes back one page, false when it is on its first (then back closes it).</summary>
public interface IBackwards
{
    bool Backwards();
}
