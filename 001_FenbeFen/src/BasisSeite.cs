using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace FenbeFen
{
 /// <summary>
 /// Base of all wizard pages. The virtual methods do nothing here; derived pages override them.
 /// </summary>
 public class BasisSeite : UserControl
 {
  #region variablen
  
  /// <summary>
  /// Text Schaltfläche "weiter"
  /// </summary>
  private string btnNextText = string.Empty;

  /// <summary>
  /// Tooltip Schaltfläche "weiter"
  /// </summary>
  private string btnNextTooltip = string.Empty;

  /// <summary>
  /// Text Schaltfläche "zurück"
  /// </summary>
  private string btnPreviousText = string.Empty;

  /// <summary>
  /// Tooltip Schaltfläche "zurück"
  /// </summary>
  private string btnPreviousTooltip = string.Empty;

  /// <summary>
  /// Überschrift der Seite
  /// </summary>
  protected string m_Header = "";

  /// <summary>
  /// Hilfe-ID
  /// </summary>
  private int m_HelpId = -1;
  
  /// <summary>
  /// Zeiger auf das gemeinsame Formular
  /// </summary>
  protected static FrmMain form = null;

  private System.ComponentModel.IContainer components = null;
  #endregion

  public BasisSeite()
  {
   InitializeComponent();
  }

  #region überschreibungen
  public FrmMain Formular
  {
   set { form = value; }
  }
  
  /// <summary>
  /// Überschreibungsmethode: Geht zur nächsten Seite
  /// </summary>
  /// <returns>true: entladen ausführen. false: entladen abbrechen</returns>
  public virtual bool Next()
  { return false; }

  /// <summary>
  /// Überschreibungsmethode: Geht zur letzten Seite
  /// </summary>
  /// <returns>true: entladen ausführen. false: entladen abbrechen</returns>
  public virtual bool Previous()
  { return false; }

  /// <summary>
  /// Überschreibungsmethode: Entfernen
  /// </summary>
  public virtual bool Entfernen()
  { return false; }
  #endregion

  /// <summary>
  /// Methode zum setzen des btnNext-Textes und dessen Tooltip
  /// </summary>
  /// <param name="caption">Text</param>
  /// <param name="tooltip">Tooltip</param>
  protected void SetButtonNext(string caption, string tooltip)
  {
   // Stores the original caption and tooltip only the first time, so repeated calls do not
   // overwrite them. Init, however, resaves the caption every time.
   if (btnNextText.Length == 0) btnNextText = form.btnNext.Text;
   form.btnNext.Text = caption;
   if (btnNextTooltip.Length == 0) btnNextTooltip = form.toolTip1.GetToolTip(form.btnNext);    
   form.toolTip1.SetToolTip(form.btnNext, tooltip);
  }

  /// <summary>
  /// Stellt die ursprüngliche Caption und den ursprünglichen Tooltip der btnNext-Schaltfläche wieder ein
  /// </summary>
  protected void ResetButtonNext()
  {
   form.btnNext.Text = btnNextText;
   form.toolTip1.SetToolTip(form.btnNext, btnNextTooltip);
  }

  /// <summary>
  /// Methode zum setzen des btnPrevious-Textes und dessen Tooltip
  /// </summary>
  /// <param name="caption">Text</param>
  /// <param name="tooltip">Tooltip</param>
  protected void SetButtonPrevious(string caption, string tooltip)
  {
   // Unlike SetButtonNext, this saves on every call. Calling it twice before ResetButtonPrevious
   // makes the reset restore the first replacement text.
   btnPreviousText = form.btnPrevious.Text;
   form.btnPrevious.Text = caption;
   btnPreviousTooltip = form.toolTip1.GetToolTip(form.btnPrevious);
   form.toolTip1.SetToolTip(form.btnPrevious, tooltip);
  }

  /// <summary>
  /// Stellt die ursprüngliche Caption und den ursprünglichen Tooltip der btnPrevious-Schaltfläche wieder ein
  /// </summary>
  protected void ResetButtonPrevious()
  {
   form.btnPrevious.Text = btnPreviousText;
   form.toolTip1.SetToolTip(form.btnPrevious, btnPreviousTooltip);
  }

  /// <summary>
  /// Initialisieren, wird von den Erbern überschrieben,
  /// hier wird lediglich die Seitenüberschrift angezeigt
  /// </summary>
  public virtual void Init()
  {
   form.lblHeader.Text = m_Header;
   // Marks this page as current. The form relies on this to route button clicks and help.
   form.currentPage = this;
   btnNextText = form.btnNext.Text;
  }

  /// <summary>
  /// Macht entladen und laden der Seite leichter
  /// </summary>
  /// <param name="page">zu ladende Seite</param>
  protected void ShowPage(BasisSeite page)
  {
   form.SuspendLayout();
   form.panelInhalt.Controls.Remove(this);
   form.panelInhalt.Controls.Add(page);
   // The page is added before Init, because Init sets currentPage and the header on the shared
   // form.
   page.Init();
   form.ResumeLayout();
  }

  /// <summary>
  /// Von der Startseite oder von der Aufrufschnittstelle muss die letzte Seite, mit
  /// einem Text gefüllt, geladen und initialisiert werden, damit die Standardtexte für die
  /// btnPrevious und btnNext beim entladen wieder gesetzt werden
  /// </summary>
  /// <param name="text">Text, der auf der letzte Seite angezeigt werden soll</param>
  protected void ShowEnde(string text)
  {
   form.SuspendLayout();
   form.panelInhalt.Controls.Remove(this);
   form.panelInhalt.Controls.Add(form.pageEnde);
   // Init runs before the text is set, so Init cannot clear the summary.
   form.pageEnde.Init();
   form.pageEnde.txtSummary.Text = text;
   form.ResumeLayout();
  }

  /// <summary>
  /// Von der Startseite oder von der Aufrufschnittstelle muss die letzte Seite, mit
  /// einem Text gefüllt, geladen und initialisiert werden, damit die Standardtexte für die
  /// btnPrevious und btnNext beim entladen wieder gesetzt werden
  /// </summary>
  /// <param name="text">Text, der auf der letzte Seite angezeigt werden soll</param>
  protected void ShowEnde(string text, bool mitBrowser)
  {
   form.SuspendLayout();
   form.panelInhalt.Controls.Remove(this);
   form.panelInhalt.Controls.Add(form.pageEnde);
   form.pageEnde.Init();
   if (mitBrowser)
   {
    form.pageEnde.txtSummary.Visible = false;
    form.pageEnde.browser.Visible = true;
    // The HTML is fed from memory, and navigation is blocked afterwards so links cannot leave the
    // end page.
    MemoryStream stream = new MemoryStream((new UTF8Encoding()).GetBytes(text));
    form.pageEnde.browser.DocumentStream =  stream;
    form.pageEnde.browser.AllowNavigation = false;
   }
   else
   {
    form.pageEnde.txtSummary.Visible = true;
    form.pageEnde.browser.Visible = false;
    form.pageEnde.txtSummary.Text = text;
   }
   form.ResumeLayout();
  }


  #region Eigenschaften

  /// <summary>
  /// Überschrift der Seite
  /// </summary>
  [Localizable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
  public virtual string Header
  {
   get { return m_Header; }
   set { m_Header = value; }
  }

  /// <summary>
  /// Hilfe-ID der Seite
  /// </summary>
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
  public virtual int HelpId
  {
   get { return m_HelpId; }
   set { m_HelpId = value; }
  }

  #endregion

  #region methods
  public void Help()
  {
   try
   {
    // -1 means no topic. The help file then opens at its start page.
    if (m_HelpId != -1)
    System.Windows.Forms.Help.ShowHelp(form, "file:Lizenzassistent.chm", HelpNavigator.TopicId, m_HelpId.ToString());
    else
    System.Windows.Forms.Help.ShowHelp(form, "file:Lizenzassistent.chm");
   }
   catch (Exception ex)
   {
    // Help errors are only shown to the user and do not stop the wizard.
    MessageBox.Show(ex.Message, Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.OK, MessageBoxIcon.Information);
   }
  }
  #endregion



  #region Vom Windows Form Designer generierter Code

  /// <summary> 
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose( bool disposing )
  {
   if( disposing )
   {
    if(components != null) components.Dispose();
   }
   base.Dispose( disposing );
  }

  #region Component Designer generated code
  /// <summary> 
  /// Required method for Designer support - do not modify 
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
   this.SuspendLayout();
   // 
   // AbstrakteSeite
   // 
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Name = "AbstrakteSeite";
   this.Size = new System.Drawing.Size(204, 77);
   this.ResumeLayout(false);

  }
  #endregion

  #endregion

 }
}
