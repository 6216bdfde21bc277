// Wraps the plug-in's form as a borderless child, captioned with the account's code.
using System.Windows.Forms;

namespace Obsalin;

public class FrmTemplate : Form
{
	public FrmTemplate(Account account, object frmMenu, FrmBezaatComJordan frm)
	{
		Text = account.Code;
		frm.TopLevel = false;
		frm.FormBorderStyle = FormBorderStyle.None;
		frm.Dock = DockStyle.Fill;
		Controls.Add(frm);
		frm.Show();
	}
}
