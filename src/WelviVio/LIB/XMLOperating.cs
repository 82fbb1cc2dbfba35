/*
 * Sets a named attribute on an XML element; an existing attribute of that name takes the new value
 * instead of being added again.
 */
using System.Xml;

namespace WelviVio.LIB
{
    public static class XMLOperating
    {
        /// <summary>
        /// 在节点末尾添加属性
        /// </summary>
        public static void AddAttribute(XmlElement element, string name, string value)
        {
            element.SetAttribute(name, value);
        }
    }
}
