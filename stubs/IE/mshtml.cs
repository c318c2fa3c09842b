// Stand-in for the mshtml interop types: an HTML document on HtmlAgilityPack with the members the
// client uses. There is no script engine: execScript records the script in the document, and a
// click on a submit button or a link asks the document's owner to navigate (NavigateRequested,
// NewWindowRequested for target="_blank"); window.close() raises the window's Closing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices.Expando;
using HtmlAgilityPack;

namespace mshtml
{
    public interface DispHTMLDocument
    {
        string url { get; }
        string title { get; }
        IHTMLWindow2 parentWindow { get; }
        IHTMLElement body { get; }
        IHTMLElementCollection getElementsByTagName(string v);
        IHTMLElement getElementById(string v);
        IHTMLElement createElement(string eTag);
        bool execCommand(string cmdID, bool showUI = false, object value = null);
    }

    public class HTMLDocument : DispHTMLDocument
    {
        private readonly HtmlDocument html = new HtmlDocument();
        private readonly HTMLWindow window;

        /// <summary>
        /// A form submit (post data) or a link (null) asks the browser to go to the address.
        /// </summary>
        public event Action<string, string> NavigateRequested;

        /// <summary>
        /// A link with target="_blank" asks for a new window.
        /// </summary>
        public event Action<string> NewWindowRequested;

        public HTMLDocument(string url, string source)
        {
            this.url = url;
            html.LoadHtml(string.IsNullOrWhiteSpace(source) ? "<html><head></head><body></body></html>" : source);
            window = new HTMLWindow(this);
        }

        public string url { get; private set; }

        public string title
        {
            get
            {
                HtmlNode node = html.DocumentNode.SelectSingleNode("//title");
                return node == null ? "" : HtmlEntity.DeEntitize(node.InnerText);
            }
        }

        public IHTMLWindow2 parentWindow { get { return window; } }

        public IHTMLElement body { get { return wrap(html.DocumentNode.SelectSingleNode("//body")); } }

        public IHTMLElementCollection getElementsByTagName(string v)
        {
            // Unlike IE, this returns a copy taken at the time of the call rather than a live
            // collection, and "*" matches no element.
            return new HTMLElementCollection(html.DocumentNode.Descendants(v.ToLowerInvariant()).Select(wrap).ToList());
        }

        public IHTMLElement getElementById(string v)
        {
            return wrap(html.GetElementbyId(v));
        }

        public IHTMLElement createElement(string eTag)
        {
            return wrap(html.CreateElement(eTag));
        }

        /// <summary>
        /// ClearAuthenticationCache and the other commands have nothing to clear here.
        /// </summary>
        public bool execCommand(string cmdID, bool showUI = false, object value = null)
        {
            return true;
        }

        public HTMLElement wrap(HtmlNode node)
        {
            return node == null ? null : new HTMLElement(this, node);
        }

        internal void navigate(string target, string postData, bool newWindow = false)
        {
            // A <base href> in the page is not applied here; IE resolves relative addresses
            // against it.
            string address = new Uri(new Uri(url), target).ToString();
            if (newWindow && NewWindowRequested != null)
                NewWindowRequested(address);
            else if (!newWindow && NavigateRequested != null)
                NavigateRequested(address, postData);
        }
    }

    public interface IHTMLElement
    {
        string id { get; set; }
        string innerText { get; set; }
        string outerHTML { get; }
        IHTMLElement parentElement { get; }
        object getAttribute(string strAttributeName, int lFlags = 0);
        void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 1);
        void click();
    }

    public interface IHTMLInputElement
    {
        string type { get; set; }
        string name { get; set; }
        string value { get; set; }
    }

    public interface IHTMLDOMNode
    {
        IHTMLDOMNode appendChild(IHTMLDOMNode newChild);
    }

    public interface IHTMLElementCollection : IEnumerable
    {
    }

    public class HTMLElement : IHTMLElement, IHTMLInputElement, IHTMLDOMNode
    {
        private readonly HTMLDocument document;
        public readonly HtmlNode Node;

        internal HTMLElement(HTMLDocument document, HtmlNode node)
        {
            this.document = document;
            Node = node;
        }

        public string id { get { return Node.Id; } set { Node.Id = value; } }
        public string innerText { get { return HtmlEntity.DeEntitize(Node.InnerText); } set { Node.InnerHtml = HtmlDocument.HtmlEncode(value); } }
        public string outerHTML { get { return Node.OuterHtml; } }
        public IHTMLElement parentElement { get { return Node.ParentNode == null || Node.ParentNode.NodeType != HtmlNodeType.Element ? null : document.wrap(Node.ParentNode); } }
        public string type { get { return attribute("type", "text"); } set { setAttribute("type", value); } }
        public string name { get { return attribute("name", ""); } set { setAttribute("name", value); } }
        public string value { get { return attribute("value", ""); } set { setAttribute("value", value); } }

        public object getAttribute(string strAttributeName, int lFlags = 0)
        {
            HtmlAttribute attribute = Node.Attributes[strAttributeName];
            return attribute == null ? null : HtmlEntity.DeEntitize(attribute.Value);
        }

        public void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 1)
        {
            Node.SetAttributeValue(strAttributeName, Convert.ToString(AttributeValue, CultureInfo.InvariantCulture));
        }

        public IHTMLDOMNode appendChild(IHTMLDOMNode newChild)
        {
            Node.AppendChild(((HTMLElement)newChild).Node);
            return newChild;
        }

        /// <summary>
        /// A link navigates; a submit button posts its form's inputs.
        /// </summary>
        public void click()
        {
            // Only links and submit controls react. IE's click() also fires onclick handlers and
            // toggles checkboxes and radio buttons.
            if (Node.Name == "a" && Node.Attributes["href"] != null)
            {
                document.navigate(Node.Attributes["href"].Value, null, Node.GetAttributeValue("target", "") == "_blank");
                return;
            }
            bool submit = Node.Name == "button" ? type != "button" : Node.Name == "input" && (type == "submit" || type == "image");
            HtmlNode form = Node.AncestorsAndSelf("form").FirstOrDefault();
            if (!submit || form == null)
                return;
            // Unlike IE, disabled controls are sent. A select sends its own value attribute
            // instead of the chosen option's value. A checked box without a value sends an empty
            // value instead of "on". An image button sends name=value instead of the click
            // coordinates as name.x and name.y.
            string data = string.Join("&", form.Descendants().Where(n => (n.Name == "input" || n.Name == "select" || n.Name == "textarea") && n.Attributes["name"] != null)
                .Select(n => document.wrap(n)).Where(e => (e.type != "submit" && e.type != "button" && e.type != "checkbox" && e.type != "radio") || e.getAttribute("checked") != null || e.Node == Node)
                .Select(e => WebUtility.UrlEncode(e.name) + "=" + WebUtility.UrlEncode(e.Node.Name == "textarea" ? e.innerText : e.value)));
            string action = form.GetAttributeValue("action", document.url);
            if (form.GetAttributeValue("method", "get").Equals("post", StringComparison.OrdinalIgnoreCase))
                document.navigate(action, data);
            else
                document.navigate(action.Split('?')[0] + "?" + data, null);
        }

        private string attribute(string name, string empty)
        {
            return (string)getAttribute(name) ?? empty;
        }
    }

    internal class HTMLElementCollection : IHTMLElementCollection
    {
        private readonly List<HTMLElement> elements;

        public HTMLElementCollection(List<HTMLElement> elements)
        {
            this.elements = elements;
        }

        public IEnumerator GetEnumerator()
        {
            return elements.GetEnumerator();
        }
    }

    public interface IHTMLWindow2
    {
        HTMLDocument document { get; }
        object execScript(string code, string language = "JScript");
        void close();
    }

    /// <summary>
    /// The page's window: expando properties (window.myExtension) and scripts it was handed.
    /// </summary>
    public class HTMLWindow : IHTMLWindow2, IExpando
    {
        private readonly Dictionary<string, ExpandoProperty> properties = new Dictionary<string, ExpandoProperty>();

        internal HTMLWindow(HTMLDocument document)
        {
            this.document = document;
        }

        public HTMLDocument document { get; private set; }

        public event Action Closing;

        public void close()
        {
            if (Closing != null)
                Closing();
        }

        public object execScript(string code, string language = "JScript")
        {
            IHTMLElement script = document.createElement("script");
            script.setAttribute("language", language);
            script.innerText = code;
            ((IHTMLDOMNode)document.body).appendChild((IHTMLDOMNode)script);
            return null;
        }

        public PropertyInfo AddProperty(string name)
        {
            ExpandoProperty property = new ExpandoProperty(name);
            properties[name] = property;
            return property;
        }

        public PropertyInfo GetProperty(string name, BindingFlags bindingAttr)
        {
            ExpandoProperty property;
            return properties.TryGetValue(name, out property) ? property : null;
        }

        public PropertyInfo[] GetProperties(BindingFlags bindingAttr) { return properties.Values.ToArray(); }
        public void RemoveMember(MemberInfo m) { properties.Remove(m.Name); }
        public FieldInfo AddField(string name) { throw new NotSupportedException(); }
        public MethodInfo AddMethod(string name, Delegate method) { throw new NotSupportedException(); }
        public MethodInfo GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers) { return null; }
        public MethodInfo GetMethod(string name, BindingFlags bindingAttr) { return null; }
        public MethodInfo[] GetMethods(BindingFlags bindingAttr) { return new MethodInfo[0]; }
        public FieldInfo GetField(string name, BindingFlags bindingAttr) { return null; }
        public FieldInfo[] GetFields(BindingFlags bindingAttr) { return new FieldInfo[0]; }
        public PropertyInfo GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers) { return GetProperty(name, bindingAttr); }
        public MemberInfo[] GetMember(string name, BindingFlags bindingAttr) { return properties.Values.Where(p => p.Name == name).ToArray(); }
        public MemberInfo[] GetMembers(BindingFlags bindingAttr) { return GetProperties(bindingAttr); }
        public Type UnderlyingSystemType { get { return GetType(); } }

        public object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] namedParameters)
        {
            return GetProperty(name, invokeAttr).GetValue(this, null);
        }
    }

    /// <summary>
    /// A property added to a window: it holds the value set on it.
    /// </summary>
    public class ExpandoProperty : PropertyInfo
    {
        private readonly string name;
        private object value;

        internal ExpandoProperty(string name)
        {
            this.name = name;
        }

        public override string Name { get { return name; } }
        public override Type PropertyType { get { return value == null ? typeof(object) : value.GetType(); } }
        public override PropertyAttributes Attributes { get { return PropertyAttributes.None; } }
        public override bool CanRead { get { return true; } }
        public override bool CanWrite { get { return true; } }
        public override Type DeclaringType { get { return typeof(HTMLWindow); } }
        public override Type ReflectedType { get { return typeof(HTMLWindow); } }
        public override object GetValue(object obj, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture) { return value; }
        public override void SetValue(object obj, object value, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture) { this.value = value; }
        public override MethodInfo[] GetAccessors(bool nonPublic) { return new MethodInfo[0]; }
        public override MethodInfo GetGetMethod(bool nonPublic) { return null; }
        public override MethodInfo GetSetMethod(bool nonPublic) { return null; }
        public override ParameterInfo[] GetIndexParameters() { return new ParameterInfo[0]; }
        public override object[] GetCustomAttributes(bool inherit) { return new object[0]; }
        public override object[] GetCustomAttributes(Type attributeType, bool inherit) { return new object[0]; }
        public override bool IsDefined(Type attributeType, bool inherit) { return false; }
    }
}
