// Stand-in for the XMLParser plug-in (XMLParser, XMLNode, XMLNodeList): the text is parsed by System.Xml into
// nested tables, where "@name" is an attribute, "_text" the element's text and a tag name the list of those
// child elements; GetValue takes a path such as "root>0>man>0>_text".
using System.Collections;
using System.Xml;

public class XMLNode : Hashtable
{
    public string GetValue(string path)
    {
        object cur = this;
        foreach (string part in path.Split('>'))
        {
            if (cur is XMLNodeList list) cur = list[int.Parse(part)];
            else if (cur is XMLNode node) cur = node[part];
            else return null;
        }
        return cur?.ToString();
    }
}

public class XMLNodeList : ArrayList
{
}

public static class XMLParser
{
    public static XMLNode Parse(string content)
    {
        var doc = new XmlDocument();
        doc.LoadXml(content);
        var root = new XMLNode();
        Add(root, doc.DocumentElement);
        return root;
    }

    static void Add(XMLNode parent, XmlElement el)
    {
        var node = new XMLNode();
        foreach (XmlAttribute a in el.Attributes) node["@" + a.Name] = a.Value;
        string text = "";
        foreach (XmlNode child in el.ChildNodes)
        {
            if (child is XmlElement ce) Add(node, ce);
            else if (child is XmlText || child is XmlCDataSection) text += child.Value;
        }
        node["_text"] = text;
        if (!(parent[el.Name] is XMLNodeList list)) parent[el.Name] = list = new XMLNodeList();
        list.Add(node);
    }
}
