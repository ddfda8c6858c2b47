using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
	/// <summary>
	/// Answers every modal dialog (message boxes included) shown while it is alive, so that a
	/// test never hangs on one. Each dialog's caption, message and control texts are recorded
	/// in Seen, joined by '|'. Answer picks the DialogResult given to the dialog (default Cancel).
	/// Optional Act runs on the dialog before it is closed (fill fields, press buttons).
	/// </summary>
	public sealed class Dialogs : IDisposable
	{
		public readonly List<string> Seen = new List<string>();
		public DialogResult Answer = DialogResult.Cancel;
		public Func<Form, bool> Act;
		private readonly Timer timer = new Timer { Interval = 30 };
		private readonly HashSet<Form> acted = new HashSet<Form>();

		public Dialogs()
		{
			timer.Tick += OnTick;
			timer.Start();
		}

		public string All => string.Join("\n", Seen);

		private void OnTick(object sender, EventArgs e)
		{
			foreach (Form f in Application.OpenForms)
			{
				if (!f.Modal || !f.Visible) continue;
				var text = f.Text + "|" + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
				foreach (Control c in f.Controls) text += "|" + c.Text;
				Seen.Add(text);
				// Act runs outside this tick, so that a dialog it opens in turn is answered too;
				// a dialog still open after Act has had its turn is closed with Answer.
				if (Act != null && acted.Add(f))
				{
					f.BeginInvoke((Action)(() => { if (!Act(f)) Close(f); }));
					return;
				}
				Close(f);
				return;
			}
		}

		private void Close(Form f)
		{
			f.DialogResult = Answer;
			f.Close();
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}
	}
}
