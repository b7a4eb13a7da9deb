namespace WinFormsControls;

using System.Diagnostics;

public static class WFormsFuncs
{
    /// <summary>
    /// Starts the system's on-screen keyboard.
    /// </summary>
    public static void ShowKeyboard()
    {
        Process.Start("osk.exe");
    }
}
