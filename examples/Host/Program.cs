// Stands in for the program that loads the plug-in: one account, its form in a window, and three buttons.
using System.Windows.Forms;
using Obsalin;

var window = new Form { Width = 700, Height = 450 };
var plugin = new AppPlugin(new Account { Code = "JO", Id = 1 }, window);
window.Text = plugin.Name();
var form = plugin.PluginForm();
form.TopLevel = false;
form.Dock = DockStyle.Fill;
var start = new Button { Text = "Start" };
var reset = new Button { Text = "Reset count" };
var stop = new Button { Text = "Stop" };
start.Click += async (s, e) => await plugin.Start();
reset.Click += (s, e) => plugin.ResetCount();
stop.Click += (s, e) => plugin.Stop();
var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35 };
buttons.Controls.AddRange(new Control[] { start, reset, stop });
window.Controls.AddRange(new Control[] { form, buttons });
form.Show();
Application.Run(window);
