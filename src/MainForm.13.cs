using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GARRETRA.EG.SEGuide {
    public partial class MainForm : System.Windows.Forms.Form, GARRETRA.EG.ProjectElements.IDataModelFactory {

        private bool _weArePromptingSoStayDontMakeABlockingCallIntoBrokerExclamation = false;

        private void MarshaledPromptForDatasetCredentials(Object state)
        {
            GARRETRA.EG.DataAccess.Credentials.DatasetPromptEventArgs e = state as GARRETRA.EG.DataAccess.Credentials.DatasetPromptEventArgs;
            // Set before ShowDialog, whose modal loop keeps handling messages, so code running
            // meanwhile sees the prompt is open and avoids blocking calls into the broker.
            _weArePromptingSoStayDontMakeABlockingCallIntoBrokerExclamation = true;
            using (GARRETRA.EG.DataAccess.CredentialsViews.CredentialsDialog dlg = new GARRETRA.EG.DataAccess.CredentialsViews.CredentialsDialog(e))
            {
                dlg.ShowDialog(this);
            }
            // Cleared only after the dialog has closed and been disposed.
            _weArePromptingSoStayDontMakeABlockingCallIntoBrokerExclamation = false;
        }

    }
}
