// Stand-in for the Sitecore host's API (Sitecore.Kernel): the Sheer UI controls, rendered as plain HTML.
namespace Sitecore.Web.UI.HtmlControls
{
  using System.Collections.Generic;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using Sitecore.Text;
  using Sitecore.Web.UI.Sheer;

  public class Border : WebControl
  {
    public Border() : base(HtmlTextWriterTag.Div)
    {
    }
  }

  public class Scrollbox : Border
  {
    public Scrollbox()
    {
      this.Style["overflow"] = "auto";
    }
  }

  /// <summary>A frame showing a page, or an XML control given as control:Name.</summary>
  public class Frame : WebControl
  {
    public Frame() : base(HtmlTextWriterTag.Iframe)
    {
    }

    public string SourceUri
    {
      get { return this.Attributes["src"]; }
      set { this.Attributes["src"] = value; }
    }

    public void SetSource(string source, string parameters)
    {
      var url = new UrlString(source.StartsWith("control:") ? "/sitecore/shell/default.aspx?xmlcontrol=" + source.Substring(8) : source);
      this.SourceUri = url + (string.IsNullOrEmpty(parameters) ? string.Empty : (url.ToString().Contains("?") ? "&" : "?") + parameters);
      Sitecore.Context.ClientPage.ClientResponse.Eval("document.getElementById(" + ClientResponse.Quote(this.ID) + ").src = " + ClientResponse.Quote(this.SourceUri));
    }
  }

  /// <summary>A text box; its value is the one posted under its ID, until set.</summary>
  public class Edit : WebControl
  {
    private string value;

    public Edit() : base(HtmlTextWriterTag.Input)
    {
    }

    public string Value
    {
      get { return this.value ?? (HttpContext.Current != null ? HttpContext.Current.Request.Params[this.ID] : null) ?? string.Empty; }
      set { this.value = value; }
    }

    protected override void AddAttributesToRender(HtmlTextWriter writer)
    {
      base.AddAttributesToRender(writer);
      writer.AddAttribute("name", this.ID);
      writer.AddAttribute("value", this.Value);
    }
  }

  /// <summary>A check box with its header; it is checked where its ID is posted as 1, until set.</summary>
  public class Checkbox : WebControl
  {
    private bool? isChecked;

    public Checkbox() : base(HtmlTextWriterTag.Span)
    {
    }

    public string Header { get; set; }

    public bool Checked
    {
      get { return this.isChecked ?? (HttpContext.Current != null && HttpContext.Current.Request.Params[this.ID] == "1"); }
      set { this.isChecked = value; }
    }

    protected override void RenderContents(HtmlTextWriter writer)
    {
      writer.Write("<input type=\"checkbox\" name=\"{0}\" value=\"1\"{1}/><label>{2}</label>", this.ID, this.Checked ? " checked=\"checked\"" : string.Empty, HttpUtility.HtmlEncode(this.Header));
    }
  }

  public class Literal : Control
  {
    public Literal()
    {
    }

    public Literal(string text)
    {
      this.Text = text;
    }

    public string Text { get; set; }

    public string Value
    {
      get { return this.Text; }
      set { this.Text = value; }
    }

    protected override void Render(HtmlTextWriter writer)
    {
      writer.Write(this.Text);
    }
  }

  /// <summary>Lays its controls out in a table of the given number of columns.</summary>
  public class GridPanel : WebControl
  {
    private readonly Dictionary<Control, string> rowStyles = new Dictionary<Control, string>();

    public GridPanel() : base(HtmlTextWriterTag.Table)
    {
      this.Columns = 1;
    }

    public int Columns { get; set; }

    public void SetExtensibleProperty(Control control, string name, string value)
    {
      if (name == "Row.Style")
      {
        this.rowStyles[control] = value;
      }
    }

    protected override void RenderContents(HtmlTextWriter writer)
    {
      for (int i = 0; i < this.Controls.Count; i += this.Columns)
      {
        string style = null;
        for (int c = i; c < i + this.Columns && c < this.Controls.Count; c++)
        {
          style = style ?? (this.rowStyles.ContainsKey(this.Controls[c]) ? this.rowStyles[this.Controls[c]] : null);
        }

        writer.Write(style == null ? "<tr>" : "<tr style=\"" + HttpUtility.HtmlAttributeEncode(style) + "\">");
        for (int c = i; c < i + this.Columns && c < this.Controls.Count; c++)
        {
          writer.Write("<td>");
          this.Controls[c].RenderControl(writer);
          writer.Write("</td>");
        }

        writer.Write("</tr>");
      }
    }
  }
}

namespace Sitecore.Web.UI.WebControls
{
  using System.Web;
  using System.Web.UI;
  using Sitecore.Text;

  /// <summary>A link that posts its Click message to the current form.</summary>
  public class PortletItemLink : Control
  {
    public string Header { get; set; }

    public string Click { get; set; }

    protected override void Render(HtmlTextWriter writer)
    {
      var url = new UrlString(HttpContext.Current != null ? HttpContext.Current.Request.RawUrl : "/");
      url["event"] = this.Click;
      writer.Write("<a href=\"{0}\">{1}</a>", HttpUtility.HtmlAttributeEncode(url.ToString()), HttpUtility.HtmlEncode(this.Header));
    }
  }
}
