// What the host program calls on a plug-in.
using System.Threading.Tasks;

namespace Obsalin;

public interface IPlugin2
{
	string Name();
	FrmTemplate PluginForm();
	void Stop();
	void ResetCount();
	Task Start();
}
