// 替身：DevExpress 界面库（这里没有这个包）中 Program.Main 调用的成员，不做任何事；窗口保持为普通的 Windows Forms。
namespace DevExpress.Skins
{
    public static class SkinManager
    {
        public static void EnableFormSkins()
        {
        }
    }
}

namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        public static void Register()
        {
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static readonly UserLookAndFeel Default = new UserLookAndFeel();
        /// <summary>
        /// Ignores the skin name; DevExpress applies the named skin.
        /// </summary>
        public void SetSkinStyle(string sSkinName)
        {
        }
    }
}
