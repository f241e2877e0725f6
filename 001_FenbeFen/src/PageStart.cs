/*
 * Start page of the wizard: the user picks one of five actions by radio button, and Next hands
 * over to the matching page held by the shared form. Init first shows the header, then sets the
 * step count for the preselected action, disables the back button, and enables, checks and labels
 * the options according to Program.State.Status. Each change of the request, use, information or
 * reset option recalculates form.AnzahlSchritte through AnzahlBestimmen, so the step count follows
 * the current choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using FenbeFen.Properties;

namespace FenbeFen
{
 public class PageStart : BasisSeite
 {
	internal System.Windows.Forms.RadioButton rbLizenzinformation;
  internal System.Windows.Forms.RadioButton rbVerwenden;
  internal System.Windows.Forms.RadioButton rbAnfordern;
	private System.Windows.Forms.ToolTip toolTip1;
	internal System.Windows.Forms.RadioButton rbReset;
	internal System.Windows.Forms.RadioButton rbActivation;
	private System.ComponentModel.IContainer components;
 
  public PageStart()
  {
   InitializeComponent();
   // Runs after InitializeComponent, so this resource text replaces the header "Start" set by the
   // designer.
   this.Header = Resources.HeaderStart;
  }

  #region overrides

  public override bool Next()
  {
   // When every option is unchecked, nothing is selected, and the wizard stays on this page
   // because false is returned.
   if (!rbLizenzinformation.Checked && !rbVerwenden.Checked && !rbAnfordern.Checked && !rbReset.Checked
    && !rbActivation.Checked)
   {
    MessageBox.Show(Resources.AktionAuswaehlen,
     Resources.UeberschriftMeldungen);
    return false;
   }
   // Init of this page disables the back button, so it is enabled again before leaving for any
   // follow-up page.
   form.btnPrevious.Enabled = true;
  
   if (rbAnfordern.Checked)
   {
    // The request path depends on configuration: with single-seat only, it skips the
    // licence-request page and goes to the code page, which matches the step count of 4 instead of
    // 5 in AnzahlBestimmen.
    if (!Program.configreader.NurEinzelplatz) ShowPage(form.pageLizenzAnfordern);
    else ShowPage(form.pageCodeFestlegen);
   }
   else if (rbVerwenden.Checked) ShowPage(form.pageLizenzVerwenden);
   else if (rbLizenzinformation.Checked) ShowPage(form.pageLizenzinformation);
   else if (rbReset.Checked) ShowPage(form.pageReset);
   else if (rbActivation.Checked) ShowPage(form.pageAktivierung);

   return true;
  }

  public override void Init()
  {
   // Must come before base.Init, which copies m_Header into the form's header label.
   if (Program.StandAlone) Header = Resources.StartDirekt;
   base.Init();
   AnzahlBestimmen();
   form.btnPrevious.Enabled = false;
   rbReset.Enabled = form.resetMoeglich;
    
   // Every case sets Enabled on all five options and on Next, as well as the status label text.
   switch (Program.State.Status)
   {
    // With an invalid licence or a broken network licence location, reset is preselected.
    // Requesting and using stay off when the wizard runs standalone.
    case CheckStatus.EStatus.Ungueltig:
    case CheckStatus.EStatus.LicLocationNichtVorhanden:
    case CheckStatus.EStatus.LicLocationFehlerhaft:
     rbActivation.Enabled = false;
     rbAnfordern.Enabled = !Program.StandAlone;
     rbLizenzinformation.Enabled = true;
     rbReset.Enabled = true;
     rbVerwenden.Enabled = !Program.StandAlone;
     // Checking reset raises rbReset_CheckedChanged, which reruns AnzahlBestimmen and sets the
     // step count to 2.
     rbReset.Checked = true;
     form.btnNext.Enabled = true;
     form.lblStatus.Text = Resources.StatusLizenzUngueltig;
    break;

    case CheckStatus.EStatus.EinzelLizenzAngefordert:
    case CheckStatus.EStatus.NetzLizenzAngefordert:
     rbVerwenden.Checked = true;
     rbActivation.Enabled = true;
     rbAnfordern.Enabled = true;
     rbLizenzinformation.Enabled = true;
     rbReset.Enabled = false;
     rbVerwenden.Enabled = true;
     form.btnNext.Enabled = true;
     if (Program.State.Status == CheckStatus.EStatus.EinzelLizenzAngefordert)
      form.lblStatus.Text = Resources.StatusEinzellizenzAngefordert;
     else form.lblStatus.Text = Resources.StatusNetzlizenzAngefordert;
    break;

    case CheckStatus.EStatus.EinzelLizenzVorhanden:
     rbActivation.Enabled = true;
     rbAnfordern.Enabled = true;
     rbLizenzinformation.Enabled = true;
     rbReset.Enabled = false;
     rbVerwenden.Enabled = true;
     form.btnNext.Enabled = true;
     form.lblStatus.Text = Resources.StatusEinzellizenz;
    break;

    case CheckStatus.EStatus.NetzLizenzvorhanden:
     rbActivation.Enabled = true;
     rbAnfordern.Enabled = true;
     rbLizenzinformation.Enabled = true;
     rbReset.Enabled = false;
     rbVerwenden.Enabled = true;
     form.btnNext.Enabled = true;
     form.lblStatus.Text = Resources.StatusNetzlizenz;
    break;

    case CheckStatus.EStatus.DemoLizenz:
     rbActivation.Enabled = true;
     rbAnfordern.Enabled = true;
     rbLizenzinformation.Enabled = true;
     rbReset.Enabled = false;
     rbVerwenden.Enabled = true;
     form.btnNext.Enabled = true;
     form.lblStatus.Text = Resources.StatusDemoLizenz;
    break;

    // A manipulated system date disables every option and Next, so the wizard cannot proceed from
    // this page.
    case CheckStatus.EStatus.SystemdatumManipuliert:
     rbActivation.Enabled = false;
     rbAnfordern.Enabled = false;
     rbLizenzinformation.Enabled = false;
     rbReset.Enabled = false;
     rbVerwenden.Enabled = false;
     form.btnNext.Enabled = false;
     form.lblStatus.Text = Resources.SystemdatumManipuliert;
    break;

    default:
     rbActivation.Enabled = true;
     rbAnfordern.Enabled = true;
     rbLizenzinformation.Enabled = true;
     rbReset.Enabled = false;
     rbVerwenden.Enabled = true;
     form.btnNext.Enabled = true;
     form.lblStatus.Text = string.Empty;
    break;
  }
  }

  #endregion

  /// <summary>
  /// Maps the checked option to the number of wizard steps shown by the form: request with network
  /// licences allowed gives 5, request with single-seat only gives 4, activation gives 3 and the
  /// rest give 2. With nothing checked, the previous count stays.
  /// </summary>
  private void AnzahlBestimmen()
  {
   if (rbAnfordern.Checked)
   {
    if (!Program.configreader.NurEinzelplatz) form.AnzahlSchritte = 5;
    else form.AnzahlSchritte = 4;
   }
   else if (rbVerwenden.Checked) form.AnzahlSchritte = 2;
   else if (rbLizenzinformation.Checked) form.AnzahlSchritte = 2;
   else if (rbReset.Checked) form.AnzahlSchritte = 2;
   else if (rbActivation.Checked) form.AnzahlSchritte = 3;
  }
  
  private void rbAnfordern_CheckedChanged(object sender, EventArgs e)
  {
   AnzahlBestimmen();
  }

  private void rbVerwenden_CheckedChanged(object sender, EventArgs e)
  {
   AnzahlBestimmen();
  }

  private void rbLizenzinformation_CheckedChanged(object sender, EventArgs e)
  {
   AnzahlBestimmen();
  }

  private void rbReset_CheckedChanged(object sender, EventArgs e)
  {
   AnzahlBestimmen();
  }

  protected override void Dispose(bool disposing)
  {
   if (disposing && (components != null)) components.Dispose();
   base.Dispose(disposing);
  }

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(PageStart));
		this.rbLizenzinformation = new System.Windows.Forms.RadioButton();
		this.rbVerwenden = new System.Windows.Forms.RadioButton();
		this.rbAnfordern = new System.Windows.Forms.RadioButton();
		this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
		this.rbReset = new System.Windows.Forms.RadioButton();
		this.rbActivation = new System.Windows.Forms.RadioButton();
		this.SuspendLayout();
		// 
		// rbLizenzinformation
		// 
		this.rbLizenzinformation.AccessibleDescription = null;
		this.rbLizenzinformation.AccessibleName = null;
		resources.ApplyResources(this.rbLizenzinformation, "rbLizenzinformation");
		this.rbLizenzinformation.BackgroundImage = null;
		this.rbLizenzinformation.Font = null;
		this.rbLizenzinformation.Name = "rbLizenzinformation";
		this.toolTip1.SetToolTip(this.rbLizenzinformation, resources.GetString("rbLizenzinformation.ToolTip"));
		this.rbLizenzinformation.UseVisualStyleBackColor = true;
		this.rbLizenzinformation.CheckedChanged += new System.EventHandler(this.rbLizenzinformation_CheckedChanged);
		// 
		// rbVerwenden
		// 
		this.rbVerwenden.AccessibleDescription = null;
		this.rbVerwenden.AccessibleName = null;
		resources.ApplyResources(this.rbVerwenden, "rbVerwenden");
		this.rbVerwenden.BackgroundImage = null;
		this.rbVerwenden.Font = null;
		this.rbVerwenden.Name = "rbVerwenden";
		this.toolTip1.SetToolTip(this.rbVerwenden, resources.GetString("rbVerwenden.ToolTip"));
		this.rbVerwenden.UseVisualStyleBackColor = true;
		this.rbVerwenden.CheckedChanged += new System.EventHandler(this.rbVerwenden_CheckedChanged);
		// 
		// rbAnfordern
		// 
		this.rbAnfordern.AccessibleDescription = null;
		this.rbAnfordern.AccessibleName = null;
		resources.ApplyResources(this.rbAnfordern, "rbAnfordern");
		this.rbAnfordern.BackgroundImage = null;
		this.rbAnfordern.Checked = true;
		this.rbAnfordern.Font = null;
		this.rbAnfordern.Name = "rbAnfordern";
		this.rbAnfordern.TabStop = true;
		this.toolTip1.SetToolTip(this.rbAnfordern, resources.GetString("rbAnfordern.ToolTip"));
		this.rbAnfordern.UseVisualStyleBackColor = true;
		this.rbAnfordern.CheckedChanged += new System.EventHandler(this.rbAnfordern_CheckedChanged);
		// 
		// rbReset
		// 
		this.rbReset.AccessibleDescription = null;
		this.rbReset.AccessibleName = null;
		resources.ApplyResources(this.rbReset, "rbReset");
		this.rbReset.BackgroundImage = null;
		this.rbReset.Font = null;
		this.rbReset.Name = "rbReset";
		this.rbReset.TabStop = true;
		this.toolTip1.SetToolTip(this.rbReset, resources.GetString("rbReset.ToolTip"));
		this.rbReset.UseVisualStyleBackColor = true;
		this.rbReset.CheckedChanged += new System.EventHandler(this.rbReset_CheckedChanged);
		// 
		// rbActivation
		// 
		this.rbActivation.AccessibleDescription = null;
		this.rbActivation.AccessibleName = null;
		resources.ApplyResources(this.rbActivation, "rbActivation");
		this.rbActivation.BackgroundImage = null;
		this.rbActivation.Font = null;
		this.rbActivation.Name = "rbActivation";
		this.rbActivation.TabStop = true;
		this.toolTip1.SetToolTip(this.rbActivation, resources.GetString("rbActivation.ToolTip"));
		this.rbActivation.UseVisualStyleBackColor = true;
		// 
		// PageStart
		// 
		this.AccessibleDescription = null;
		this.AccessibleName = null;
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackgroundImage = null;
		this.Controls.Add(this.rbActivation);
		this.Controls.Add(this.rbReset);
		this.Controls.Add(this.rbLizenzinformation);
		this.Controls.Add(this.rbVerwenden);
		this.Controls.Add(this.rbAnfordern);
		this.Font = null;
		this.Header = "Start";
		this.HelpId = 1006;
		this.Name = "PageStart";
		this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
		this.ResumeLayout(false);
		this.PerformLayout();
	}
 }
}
