public interface IUseableHUD
{
    void Show();
    void Show(string message);
    void Hide();
}
