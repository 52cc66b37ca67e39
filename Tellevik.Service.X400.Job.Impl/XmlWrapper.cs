/*
 * Reads typed values from an XML configuration file by XPath. Update loads the file and registers
 * one namespace prefix; it must run before either lookup, and calling it again reloads the file.
 * ConvertNode turns selected nodes into strings, booleans, ranges or message rules. A rule's
 * matcher and processor are built from the type named in their Type attribute. Each of their child
 * elements then passes its Name attribute and text to Config.
 */
using System;
using System.Collections.Generic;
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;
using System.Xml;
using Tellevik.Service.X400.Job.Shared.Matcher;
using System.IO;
using Tellevik.Service.X400.Job.Shared.Processor;

namespace Tellevik.Service.X400.Job.Impl
{
    internal class XmlWrapper : IXmlWrapper
    {

        public XmlWrapper(String xmlFilePath, String keyNameSpace, String uriNameSpace)
        {
            this.XmlFilePath = xmlFilePath;
            this.UriNameSpace = uriNameSpace;
            this.KeyNameSpace = keyNameSpace;
        }


        public T GetElementByXPath<T>(String xPath)
        {
            if (String.IsNullOrWhiteSpace(xPath))
                throw new ArgumentNullException(xPath);

            // XPath expressions must use the KeyNameSpace prefix for namespaced elements, since
            // that is the only mapping registered.
            var node = xmlDocument.SelectSingleNode(xPath, nsManager);

            // A missing element throws here, whereas GetElementsByXPath returns an empty list.
            if (node == null)
                throw new KeyNotFoundException(xPath);

            return ConvertNode<T>(node);
        }

        public IList<T> GetElementsByXPath<T>(String xPath)
        {
            if (String.IsNullOrWhiteSpace(xPath))
                throw new ArgumentNullException(xPath);

            var list = new List<T>();

            var nodeList = xmlDocument.SelectNodes(xPath, nsManager);

            foreach (XmlNode node in nodeList)
            {
                var value = ConvertNode<T>(node);

                list.Add(value);
            }

            return list;
        }

        private T ConvertNode<T>(XmlNode node)
        {
            if (typeof(T) == typeof(String))
            {
                return (T)Convert.ChangeType(node.InnerText, typeof(T));
            }
            else if (typeof(T) == typeof(Boolean))
            {
                // Convert.ChangeType accepts "true" or "false" in any letter case. Other text,
                // such as "1", throws FormatException.
                return (T)Convert.ChangeType(node.InnerText, typeof(T));
            }
            else if (typeof(T) == typeof(IRange))
            {
                var parser = JobLocator.GetRangeParser();
                return (T)(Object)parser.Parse(node.InnerText);
            }
            else if (typeof(T) == typeof(IX400MessageRule))
            {

                var rule = JobLocator.GetMessageRule();

                // A rule element must hold Matcher and Processor child elements, each built by the
                // branches below.
                rule.Matcher = ConvertNode<IX400MessageMatcher>(node["Matcher"]);
                rule.Processor = ConvertNode<IX400MessageProcessor>(node["Processor"]);


                return (T)((Object)rule);
            }
            else if (typeof(T) == typeof(IX400MessageMatcher))
            {
                // The Type attribute chooses the matcher implementation through JobLocator.
                var type = node.Attributes["Type"].Value;

                var matcher = JobLocator.GetMessageMatcher(type);

                // Each child is one setting: <X Name="Directory">path</X> becomes
                // Config("Directory", "path").
                foreach (XmlNode child in node.ChildNodes)
                {
                    var key = child.Attributes["Name"].Value;
                    var value = child.InnerText;

                    matcher.Config(key, value);
                }


                return (T)((Object)matcher);
            }
            else if (typeof(T) == typeof(IX400MessageProcessor))
            {
                // get type attribute
                var type = node.Attributes["Type"].Value;

                var processor = JobLocator.GetMessageProcessor(type);

                #region Config

                foreach (XmlNode child in node.ChildNodes)
                {
                    var key = child.Attributes["Name"].Value;
                    var value = child.InnerText;

                    processor.Config(key, value);
                }

                #endregion

                return (T)((Object)processor);
            }
            else
                throw new NotSupportedException();


        }

        public void Update()
        {

            if (!File.Exists(this.XmlFilePath))
                throw new FileNotFoundException(XmlFilePath);

            xmlDocument = new XmlDocument();

            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            xmlDocument.XmlResolver = null;

            xmlDocument.Load(XmlFilePath);

            nsManager = new XmlNamespaceManager(xmlDocument.NameTable);

            // Maps the configured prefix to the namespace URI so the XPath lookups can use it.
            nsManager.AddNamespace(KeyNameSpace, UriNameSpace);

        }

        /// <summary>
        /// Both stay null until Update runs.
        /// </summary>
        private XmlDocument xmlDocument = null;

        private XmlNamespaceManager nsManager = null;


        private String XmlFilePath { get; set; }

        private String KeyNameSpace { get; set; }

        private String UriNameSpace { get; set; }
    }
}
