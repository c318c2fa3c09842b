using mshtml;

namespace InsuranceHelper
{
    /// <summary>
    /// 网页上的上传按钮: it calls window.myExtension.Submit, which opens the upload window.
    /// </summary>
    public class SubmitHelper
    {
        public const string ButtonId = "insuranceSubmitButton";

        public static void AddButton(HTMLDocument doc)
        {
            // The button is added once per page, so an existing one is kept; a page with no body
            // gets no button.
            if (doc.body == null || doc.getElementById(ButtonId) != null)
                return;
            IHTMLElement button = doc.createElement("input");
            button.id = ButtonId;
            button.setAttribute("type", "button");
            button.setAttribute("value", "上传数据");
            button.setAttribute("style", "position:fixed;top:8px;right:8px;z-index:9999");
            button.setAttribute("onclick", "window.myExtension.Submit('', '', '')");
            ((IHTMLDOMNode)doc.body).appendChild((IHTMLDOMNode)button);
        }
    }
}
