/*
 * Informational user control that tells the user a feature is unavailable. It shows a localizable
 * description and offers two links. Clicks on either link are forwarded to subscribers of the
 * matching public event, with the original link sender and event arguments.
 */
namespace CommonUtils.PropertyPage {
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;

  /// <summary>
  /// Panel informing the user that a feature is disabled.
  /// </summary>
  public partial class FeatureDisabled : UserControl {
    private EventHandler moreDetailsHandler;
    private EventHandler updateLicenseHandler;

    public FeatureDisabled() {
      InitializeComponent();
    }

    [Localizable(true)]
    public string Description {
      get { return lblText.Text; }
      set { lblText.Text = value; }
    }

    [Localizable(true)]
    public string MoreInformation {
      get { return lnkMoreInfo.Text; }
      set { lnkMoreInfo.Text = value; }
    }

    /// <summary>
    /// These events store handlers in private delegate fields that the designer-wired LinkClicked
    /// handlers invoke.
    /// </summary>
    public event EventHandler MoreDetailsLinkClicked {
      add {
        moreDetailsHandler += value;
      }
      remove {
        moreDetailsHandler -= value;
      }
    }

    public event EventHandler UpdateLicenseLinkClicked {
      add {
        updateLicenseHandler += value;
      }
      remove {
        updateLicenseHandler -= value;
      }
    }

    private void lnkMoreInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      // With no subscribers, clicking the link does nothing.
      if (moreDetailsHandler != null) {
        moreDetailsHandler(sender, e);
      }
    }

    private void lnkUpgrade_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      if (updateLicenseHandler != null) {
        updateLicenseHandler(sender, e);
      }
    }
  }
}
