/*
 * Runs a text console in a MemoEdit whose text ends with a "Command>" or "Lua>" prompt and passes
 * each entered line to MainForm. Enter runs the text after the prompt, typing LUA switches to Lua
 * mode and Escape switches back. TextBoxStreamWriter buffers written text and appends each
 * completed line to the memo, moving the prompt to the end. RedirectOutput points Console.Out,
 * Console.Error and Debug output either at that writer or back at the process's standard streams.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WelveDex.Forms;

namespace WelveDex.UserControls {
  public class ConsoleControl : XtraUserControl {
    #region Fields

    private MainViewerForm _mainForm;
    private readonly TextBoxStreamWriter _writer;
    private readonly StreamWriter _stdOut;
    private readonly StreamWriter _stdErr;
    private PromptType _currentPrompt;
    private const string CmdPrompt = "Command>";
    private const string LuaPrompt = "Lua>";
    private readonly TextBox _txtBox;
    private MemoEdit tbConsole;
    private System.ComponentModel.IContainer components = null;

    #endregion Fields

    #region Constructors

    public ConsoleControl() {

      InitializeComponent();
      // When the MemoEdit has no inner TextBox, Write does nothing.
      _txtBox = tbConsole.Controls.OfType<TextBox>().FirstOrDefault();
      _writer = new TextBoxStreamWriter(this);
      // AutoFlush writers on the real standard streams, used by RedirectOutput when capture is
      // turned off.
      _stdOut = new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true };
      _stdErr = new StreamWriter(Console.OpenStandardError()) { AutoFlush = true };
    }
    internal string PromptString {
      get { return _currentPrompt == PromptType.Command ? CmdPrompt : LuaPrompt; }
    }
    internal TextBox InnerTextBox {
      get { return _txtBox; }
    }
    public MainViewerForm MainForm {
      get { return _mainForm; }
      set { _mainForm = value; }
    }

    #endregion Constructors
    #region Methods

    /// <summary>
    /// Sets the caret at the end and replaces the empty selection, so msg is appended without
    /// rewriting the rest of the text.
    /// </summary>
    internal void Write(string msg) {
      if (InnerTextBox == null || InnerTextBox.IsDisposed) return;
      InnerTextBox.SelectionStart = InnerTextBox.TextLength;
      InnerTextBox.SelectedText = msg;
    }

    /// <summary>
    /// Each flag is handled on its own, so a call with only StandardError sends errors to the
    /// console, output back to stdout, and detaches the Debug listener.
    /// </summary>
    public void RedirectOutput(CaptureMode cm) {
      if (cm.HasFlag(CaptureMode.StandardOutput)) Console.SetOut(_writer);
      else Console.SetOut(_stdOut);
      if (cm.HasFlag(CaptureMode.StandardError)) Console.SetError(_writer);
      else Console.SetError(_stdErr);
      if (cm.HasFlag(CaptureMode.Debug)) _writer.DebugSubscribe();
      else _writer.DebugUnsubscribe();
    }

    /// <summary>
    /// Every prompt string in the whole text is removed, not only the last one. Example:
    /// "Command&gt;dir\nout" becomes "dir\nout\nCommand&gt;".
    /// </summary>
    public void UpdatePrompt() {
      if (tbConsole == null || tbConsole.IsDisposed) return;
      var sTxt = tbConsole.Text;
      sTxt = sTxt.Replace(CmdPrompt, string.Empty);
      sTxt = sTxt.Replace(LuaPrompt, string.Empty);
      sTxt = sTxt.TrimEnd();
      sTxt += Environment.NewLine;
      sTxt += _currentPrompt == PromptType.Command ? CmdPrompt : LuaPrompt;
      tbConsole.Text = sTxt;
      tbConsole.SelectionStart = tbConsole.Text.Length;
      tbConsole.ScrollToCaret();
    }
    #endregion Methods
    #region EventHandlers

    private void tbConsole_KeyDown(object sender, KeyEventArgs e) {
      var tb = sender as MemoEdit;
      if (tb == null) return;
      if (e.KeyCode == Keys.Return) {
        var sTxt = tb.Text.TrimEnd();
        var s = sTxt.Split(new[] { "\n" }, StringSplitOptions.None);
        var last = s.Last();
        // A last line shorter than the prompt just redraws the prompt; otherwise the command is
        // whatever follows the prompt's length.
        if (last.Length < PromptString.Length) {
          UpdatePrompt();
          return;
        }
        var sInt = last.Substring(PromptString.Length);
        if (_currentPrompt == PromptType.Lua) {
          // "print" runs as "print()", while "f(1)" already ends with ")" and is left unchanged.
          if (!sInt.EndsWith(")")) sInt += "()";
          MainForm.RunLua(sInt);
        }
        else {
          if (string.Equals(sInt, "LUA", StringComparison.OrdinalIgnoreCase)) {
            _currentPrompt = PromptType.Lua;
          }
          else {
            MainForm.RunCommand(sInt);
          }
        }
        UpdatePrompt();
        // Stops the memo inserting its own newline after UpdatePrompt has redrawn the text.
        e.SuppressKeyPress = true;
      }
      else if (e.KeyCode == Keys.Escape) {
        if (_currentPrompt == PromptType.Lua) {
          _currentPrompt = PromptType.Command;
          UpdatePrompt();
        }
      }
      else if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.Down && e.KeyCode != Keys.Up
        && e.KeyCode != Keys.ShiftKey && e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.End && e.KeyCode != Keys.Home && !(e.KeyCode == Keys.C && e.Control)) {
        // start counts from the last ">" to the end of the line: in "Command>ab" it is 3, so a
        // caret at or before ">" is moved to the end, and when only the prompt is left (start 1)
        // Backspace is swallowed.
        var sTxt = tb.Text.TrimEnd();
        var s = sTxt.Split(new[] { "\n" }, StringSplitOptions.None);
        var last = s.Last();
        var start = last.Length - last.IndexOf(">", 0);
        if (!(InnerTextBox.SelectionStart > InnerTextBox.TextLength - start)) InnerTextBox.SelectionStart = InnerTextBox.TextLength;
        if (start == 1 && e.KeyCode == Keys.Back) e.SuppressKeyPress = true;
      }
    }
    /// <summary>
    /// Hides Cut and Paste in the memo's context menu.
    /// </summary>
    private void Properties_BeforeShowMenu(object sender, DevExpress.XtraEditors.Controls.BeforeShowMenuEventArgs e) {
      foreach (DevExpress.Utils.Menu.DXMenuItem item in ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items) {
        if (item.Tag != null && (item.Tag.Equals(DevExpress.XtraEditors.Controls.StringId.TextEditMenuPaste) || item.Tag.Equals(DevExpress.XtraEditors.Controls.StringId.TextEditMenuCut))) {
          item.Visible = false;
        }
      }
    }

    #endregion EventHandlers

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      tbConsole = new MemoEdit();
      ((System.ComponentModel.ISupportInitialize)tbConsole.Properties).BeginInit();
      SuspendLayout();
      tbConsole.Dock = DockStyle.Fill;
      tbConsole.Location = new System.Drawing.Point(0, 0);
      tbConsole.Name = "tbConsole";
      tbConsole.Size = new System.Drawing.Size(674, 141);
      tbConsole.TabIndex = 0;
      tbConsole.KeyDown += tbConsole_KeyDown;
      tbConsole.Properties.BeforeShowMenu += Properties_BeforeShowMenu;
      Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
      Appearance.Options.UseFont = true;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(tbConsole);
      Name = "ConsoleControl";
      Size = new System.Drawing.Size(674, 141);
      ((System.ComponentModel.ISupportInitialize)tbConsole.Properties).EndInit();
      ResumeLayout(false);
    }
  }
  /// <summary>
  /// Sends text to the given TextWriter, or straight to the console when none is given.
  /// </summary>
  internal class TextBoxTraceListener : TraceListener {
    private readonly ConsoleControl _console;
    private readonly TextWriter _writer;

    public TextBoxTraceListener(ConsoleControl console) {
      _console = console;
    }
    public TextBoxTraceListener(ConsoleControl console, TextWriter writer) {
      _console = console;
      _writer = writer;
    }
    public override void Write(string msg) {
      if (_writer != null) _writer.Write(msg);
      else _console.Write(msg);
    }
    public override void WriteLine(string msg) {
      if (_writer != null) _writer.Write(msg + Environment.NewLine);
      else _console.Write(msg + Environment.NewLine);
    }
  }
  public class TextBoxStreamWriter : TextWriter {
    private readonly MemoEdit _output;
    private readonly TextBoxTraceListener _listener;
    private readonly StringBuilder _buffer;
    private readonly ConsoleControl _console;

    public TextBoxStreamWriter(ConsoleControl console) {
      _console = console;
      _output = console.Controls.OfType<MemoEdit>().FirstOrDefault();
      _listener = new TextBoxTraceListener(console, this);
      _buffer = new StringBuilder();
    }
    public void DebugSubscribe() {
      if (!Debug.Listeners.Contains(_listener)) Debug.Listeners.Add(_listener);
    }
    public void DebugUnsubscribe() {
      if (Debug.Listeners.Contains(_listener)) Debug.Listeners.Remove(_listener);
    }

    /// <summary>
    /// With no MemoEdit found, or a disposed one, it returns early and the buffer keeps its
    /// contents. Otherwise it removes the old prompts, appends the buffer and the current prompt,
    /// empties the buffer and scrolls to the end.
    /// </summary>
    public override void Flush() {
      if (_output == null || _output.IsDisposed) return;
      var txt = _output.Text;
      txt = txt.Replace(_console.PromptString, string.Empty);
      txt += _buffer.ToString();
      txt += _console.PromptString;
      _output.Text = txt;
      _buffer.Length = 0;
      _output.SelectionStart = _output.Text.Length;
      _output.ScrollToCaret();
    }
    public override void Write(char value) {
      _buffer.Append(value);
      if (value == '\n') Flush();
    }
    /// <summary>
    /// Only a string ending in '\n' triggers Flush, so "abc" stays buffered until a later newline.
    /// </summary>
    public override void Write(string value) {
      _buffer.Append(value);
      if (value == null) return;
      var len = value.Length;
      if (len <= 0) return;
      var ch = value[len - 1];
      if (ch == '\n') Flush();
    }

    public override void Write(char[] value, int index, int count) {
      Write(new string(value, index, count));
    }
    public override Encoding Encoding {
      get { return Encoding.UTF8; }
    }
  }
}
