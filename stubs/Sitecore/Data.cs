// Stand-in for the Sitecore host's API (Sitecore.Kernel): in-memory databases of items.
namespace Sitecore.Data
{
  using System;
  using System.Collections.Generic;
  using Sitecore.Data.Items;

  public class Database
  {
    private readonly Dictionary<string, Item> items = new Dictionary<string, Item>(StringComparer.OrdinalIgnoreCase);

    public Database(string name)
    {
      this.Name = name;
    }

    public string Name { get; private set; }

    public Database Items
    {
      get { return this; }
    }

    public Item this[string pathOrId]
    {
      get
      {
        Item item;
        return pathOrId != null && this.items.TryGetValue(pathOrId.TrimEnd('/'), out item) ? item : null;
      }
    }

    /// <summary>Puts an item at the path, with the parents it lacks.</summary>
    public Item CreateItem(string path)
    {
      path = path.TrimEnd('/');
      Item item = this[path];
      if (item == null)
      {
        int slash = path.LastIndexOf('/');
        item = new Item(path.Substring(slash + 1));
        if (slash > 0)
        {
          this.CreateItem(path.Substring(0, slash)).Children.Add(item);
        }

        this.items[path] = this.items[item.ID] = item;
      }

      return item;
    }
  }

  public class ItemUri
  {
    public string Path { get; set; }
  }
}

namespace Sitecore.Data.Items
{
  using System;
  using System.Collections.Generic;
  using System.Security;

  public class Item
  {
    public Item(string name)
    {
      this.ID = Guid.NewGuid().ToString("B").ToUpperInvariant();
      this.Name = name;
      this.Fields = new FieldCollection();
      this.Children = new List<Item>();
    }

    public string ID { get; private set; }

    public string Name { get; private set; }

    public FieldCollection Fields { get; private set; }

    public List<Item> Children { get; private set; }

    public string this[string fieldName]
    {
      get { return this.Fields[fieldName].Value; }
    }

    public string GetOuterXml(bool includeSubitems)
    {
      var xml = new System.Text.StringBuilder();
      xml.AppendFormat("<item name=\"{0}\" id=\"{1}\">", SecurityElement.Escape(this.Name), this.ID);
      foreach (KeyValuePair<string, Field> field in this.Fields)
      {
        xml.AppendFormat("<field key=\"{0}\"><content>{1}</content></field>", SecurityElement.Escape(field.Key), SecurityElement.Escape(field.Value.Value));
      }

      if (includeSubitems)
      {
        this.Children.ForEach(child => xml.Append(child.GetOuterXml(true)));
      }

      return xml.Append("</item>").ToString();
    }
  }

  public class FieldCollection : Dictionary<string, Field>
  {
    public FieldCollection() : base(StringComparer.OrdinalIgnoreCase)
    {
    }

    public new Field this[string name]
    {
      get
      {
        Field field;
        if (!this.TryGetValue(name, out field))
        {
          this.Add(name, field = new Field());
        }

        return field;
      }
    }
  }

  public class Field
  {
    public string Value { get; set; } = string.Empty;
  }
}
