// Stand-in for the native mobile dialog plug-in: Show prints the title, message and numbered
// buttons; the dialog stays open until the host presses a button, which runs its action.
using System;
using System.Collections.Generic;
using System.Linq;

public class MobileSystemDialogButton
{
    public string Text { get; }
    public Action Action { get; }

    public MobileSystemDialogButton(string text, Action action = null)
    {
        Text = text;
        Action = action;
    }
}

public class MobileSystemDialog
{
    private static readonly List<MobileSystemDialog> OpenDialogs = new List<MobileSystemDialog>();

    public string Title { get; }
    public string Message { get; }
    public List<MobileSystemDialogButton> Buttons { get; }

    public MobileSystemDialog(string title, string message, List<MobileSystemDialogButton> buttons)
    {
        Title = title;
        Message = message;
        Buttons = buttons;
    }

    /// <summary>The dialog on top, or null when none is open.</summary>
    public static MobileSystemDialog Open => OpenDialogs.LastOrDefault();

    public void Show()
    {
        OpenDialogs.Remove(this);
        OpenDialogs.Add(this);
        Console.WriteLine("[dialog] " + Title + ": " + Message + " " + string.Join(" ", Buttons.Select((b, i) => "[" + (i + 1) + "] " + b.Text)));
    }

    /// <summary>Presses button n (from 1) of the open dialog: it closes and the button's action runs.</summary>
    public static void Press(int n)
    {
        var dialog = Open ?? throw new ArgumentException("no system dialog is open");
        if (n < 1 || n > dialog.Buttons.Count) throw new ArgumentException("the dialog has no button " + n);
        OpenDialogs.Remove(dialog);
        try { dialog.Buttons[n - 1].Action?.Invoke(); }
        catch (Exception e) { UnityEngine.Debug.LogException(e); }
    }
}
