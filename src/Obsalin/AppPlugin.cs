/*
 * Exposes one account's classifieds form to the host: the constructor builds the form and its
 * template wrapper, and later calls are passed on to the form.
 */
using System.Threading.Tasks;

namespace Obsalin;

public class AppPlugin : IPlugin2
{
    public readonly FrmBezaatComJordan FrmPlugin;

    public readonly FrmTemplate FrmTemplate;

    public readonly Account Account;

    public AppPlugin(Account account, object frmMenu)
    {
        Account = account;
        FrmPlugin = new FrmBezaatComJordan(account, frmMenu);
        // The template wraps the plugin form, so that form must be built first.
        FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
    }

    public string Name()
    {
        return Account.Code + Module1.SERT("㢭", 330905728) + Account.Id;
    }

    public FrmTemplate PluginForm()
    {
        return FrmTemplate;
    }

    public void Stop()
    {
        FrmPlugin.Close();
    }

    public void ResetCount()
    {
        FrmPlugin.ResetCount();
    }

    public async Task Start()
    {
        // This runs synchronously; the returned task completes when the form's Start returns.
        FrmPlugin.Start();
    }
}
