/// <summary>
/// Exposes an indexed collection of actions: a count, and lookup by index.
/// </summary>
public interface IAvatar 
{
    int GetActionCount();

    Action GetAction(int idx);
}
