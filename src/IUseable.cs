public interface IUseable
{
    string GetMessage();
    bool CanUse();
    bool IsHidden();
    void Use(Player player);
}
