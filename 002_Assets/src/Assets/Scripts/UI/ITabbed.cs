/// <summary>A screen with tabs that others may switch to a given tab.</summary>
public interface ITabbed
{
    /// <summary>
    /// The index counts the screen's own tabs.
    /// </summary>
    void SetTab(int index);
}
