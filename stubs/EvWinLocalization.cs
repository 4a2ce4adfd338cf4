// 替身：EvWinLocalization 界面汉化库（这里没有这个包）中 Program.Main 调用的成员，不做任何汉化。
namespace EvWinLocalization
{
    public static class DXActive
    {
        public static bool IsErrorDialogShow = true;

        public static void Localization()
        {
        }
    }
}
