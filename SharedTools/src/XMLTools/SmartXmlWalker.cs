namespace SharedTools.XMLTools
{
    using System.Diagnostics;
    using System;
    using System.Xml;
    using System.Collections.Specialized;



    /// <summary>
    /// Provides functionality for creating element-attribute based xml configration.
    /// Used as a helper class.
    /// </summary>
    public class SmartXmlWalker
    {
        #region attributes

        /// <summary>
        /// The XML document and its current element.
        /// </summary>
        protected XmlDocument m_rootDoc = null;

        /// <summary>
        /// The current element into the tree.
        /// </summary>
        protected XmlElement m_currentElement = null;

        /// <summary>
        /// Every prefix added by WalkTo or WalkToNew goes into this one manager, so later XPath
        /// lookups can use those prefixes.
        /// </summary>
        protected System.Xml.XmlNamespaceManager m_namespaceManager;

        #endregion
        #region methods
        /// <summary>
        /// Gets the value of the node that is targeted by the XPath expression.
        /// </summary>
        /// <param name="node">Node to execute the Xpath expression on.</param>
        /// <param name="xpath">An Xpath Expression pointing to the value to return.</param>
        /// <returns>Returns a string containing the value.</returns>
        public static string GetNodeValue(XmlNode node, string xpath)
        {
            XmlNode tmp = node.SelectSingleNode(xpath);
            // Value is null for element nodes; the XPath must select an attribute or text node to
            // get text.
            return (tmp != null) ? tmp.Value : null;
        }

        /// <summary>
        /// Returns the current element.
        /// </summary>
        public XmlElement currentElement
        {
            get { return m_currentElement; }
        }

        /// <summary>
        /// Returns the current document.
        /// </summary>
        public XmlDocument document
        {
            get { return m_rootDoc; }
        }

        /// <summary>
        /// Gets and/or sets a value of the element.
        /// </summary>
        public string Value
        {
            // Throws when there is no current element, for example on a new empty document.
            get { return m_currentElement.InnerText; }
            set { m_currentElement.InnerText = value; }
        }


        #endregion

        #region constructors
        /// <summary>
        /// Default constructor. Creates an empty XML document.
        /// </summary>
        public SmartXmlWalker()
        {
            m_rootDoc = new XmlDocument();
            initialize();
        }

        /// <summary>
        /// Creates an XML document with the rootElementName as root element name.
        /// </summary>
        /// <param name="rootElementName">the root element name.</param>
        public SmartXmlWalker(string rootElementName)
        {
            m_rootDoc = new XmlDocument();
            initialize();
            // Creates the root element, since an empty document has no DocumentElement to walk
            // into.
            WalkTo(rootElementName);
        }

        /// <summary>
        /// Creates an XML document with the rootElementName as root element name.
        /// </summary>
        /// <param name="rootElementName">the root element name.</param>
        /// <param name="rootElementNamespaceURI">
        /// The namespace URI associated with the element name - may be null
        /// </param>
        public SmartXmlWalker(string rootElementName, string rootElementNamespaceURI)
        {
            m_rootDoc = new XmlDocument();
            initialize();
            WalkTo(rootElementName, rootElementNamespaceURI);
        }

        public SmartXmlWalker(XmlDocument doc)
        {
            if (null == doc)
                throw new ArgumentNullException();
            m_rootDoc = doc;
            // The current element starts at the document's root element, or null if the document
            // is empty.
            initialize();
        }
        #region private members

        private void initialize()
        {
            m_currentElement = m_rootDoc.DocumentElement;
            m_namespaceManager = new XmlNamespaceManager(m_rootDoc.NameTable);
        }
        #endregion
        #endregion

        #region methods

        /// <summary>
        /// Moves the walker into the element whose name is passed as parameter.
        /// </summary>
        /// <param name="name">
        /// The name of the element.
        /// </param>
        /// <returns>
        /// SmartXmlWalker object related to the element passed as parameter.
        /// </returns>
        public SmartXmlWalker WalkTo(string name)
        {
            return WalkTo(name, null);
        }

        /// <summary>
        /// Moves the walker into the element whose name is passed as parameter.
        /// </summary>
        /// <param name="name">The name of the element.</param>
        /// <param name="namespaceURI">The namespace URI for the element</param>
        /// <returns>SmartXmlWalker object related to the element passed as parameter.</returns>
        public SmartXmlWalker WalkTo(string name, string namespaceURI)
        {
            Debug.Assert(name != null, "Name parameter is null", "Can't get object for null type!");
            Debug.Assert(name != "", "Name parameter is empty", "Can't find or create an element with an empty name!");

            XmlElement a = null;
            // The returned walker shares the same document and the same namespace manager.
            SmartXmlWalker w = new SmartXmlWalker(m_rootDoc);
            w.m_namespaceManager = m_namespaceManager;
            // get name without prefix
            string strippedName = name;
            string prefix = "";
            string ns = "";
            // Names containing "::" are XPath axis steps such as "parent::*" and are used as they
            // are; only a single "prefix:name" is split.
            if (name.IndexOf("::") == -1)
            {
                string[] split = name.Split(":".ToCharArray());
                if (split.Length == 2)
                {
                    prefix = split[0];
                    strippedName = split[1];
                }
            }

            // add namespace declaration if necessary
            if (namespaceURI != null && namespaceURI != "")
            {
                ns = namespaceURI;
                m_namespaceManager.AddNamespace(prefix, namespaceURI);
            }

            // try to find the node by name; XPath has no default namespace, so an unprefixed name
            // in a namespace is looked up by its local name and namespace URI.
            if (null != m_currentElement)
                a = (prefix == "" && ns != "") ? m_currentElement[strippedName, ns] : (XmlElement)m_currentElement.SelectSingleNode(name, m_namespaceManager);

            if (null == a)   //When null create the element.
            {
                // A new element is created only when no match is found. With no current element it
                // becomes the document root, and a second root would throw.
                a = m_rootDoc.CreateElement(prefix, strippedName, ns);
                a = (m_currentElement == null) ?
                    (XmlElement)m_rootDoc.AppendChild(a) :
                    (XmlElement)m_currentElement.AppendChild(a);
            }

            // Both this walker and the returned one move to the element, so a chained call changes
            // the caller's position as well.
            w.m_currentElement = m_currentElement = a;
            return w;
        }
        /// <summary>
        /// Always adds a new element, even if one with the same name already exists.
        /// </summary>
        public SmartXmlWalker WalkToNew(string name)
        {
           return WalkToNew(name, null, null);
        }

        public SmartXmlWalker WalkToNew(string name, string innerText)
        {
            return WalkToNew(name, null, innerText);
        }

        public SmartXmlWalker WalkToNew(string name, string namespaceURI, string innerText)
        {
            Debug.Assert(name != null, "Name parameter is null", "Can't get object for null type!");
            Debug.Assert(name != "", "Name parameter is empty", "Can't find or create an element with an empty name!");

            XmlElement a = null;
            SmartXmlWalker w = new SmartXmlWalker(m_rootDoc);
            w.m_namespaceManager = m_namespaceManager;
            // get name without prefix
            string strippedName = name;
            string prefix = "";
            string ns = "";
            if (name.IndexOf("::") == -1)
            {
                string[] split = name.Split(":".ToCharArray());
                if (split.Length == 2)
                {
                    prefix = split[0];
                    strippedName = split[1];
                }
            }

            // add namespace declaration if necessary
            if (namespaceURI != null && namespaceURI != "")
            {
                ns = namespaceURI;
                m_namespaceManager.AddNamespace(prefix, namespaceURI);
            }
            a = m_rootDoc.CreateElement(prefix, strippedName, ns);
            a = (m_currentElement == null) ?
            (XmlElement)m_rootDoc.AppendChild(a) :
            (XmlElement)m_currentElement.AppendChild(a);
            // A null innerText leaves the new element empty.
            a.InnerText = innerText;
            w.m_currentElement = m_currentElement = a;
            return w;
        }


        /// <summary>
        /// Steps the walker back to the parent element.
        /// </summary>
        /// <returns>
        /// SmartXmlWalker object.
        /// </returns>
        public SmartXmlWalker StepBack()
        {
            // At the document root there is no parent element, so the walker stays where it is.
            if (null != m_currentElement.SelectSingleNode("parent::*", m_namespaceManager))
                return WalkTo("parent::*");
            return this;
        }

        /// <summary>
        /// Set an attribute on the current element.
        /// </summary>
        /// <param name="name">Name of the attribute.</param>
        /// <param name="value">Value of the attribute.</param>
        public virtual void SetAttribute(string name, string value)
        {
            // The plain name form puts the attribute in no namespace; a "prefix:name" string is
            // taken literally.
            m_currentElement.SetAttribute(name, value);
        }

        /// <summary>
        /// Set an attribute on the current element
        /// </summary>
        /// <param name="localName">The local name of the attribute, minus any prefix</param>
        /// <param name="namespaceURI">The namespace URI</param>
        /// <param name="value">The value to apply to the attribute</param>
        public virtual string SetAttribute(string localName, string namespaceURI, string value)
        {
            return m_currentElement.SetAttribute(localName, namespaceURI, value);
        }

        /// <summary>
        /// Sets attributes for the current element with the dictionary passed as parameter.
        /// </summary>
        /// <param name="dictionary">a StringDictionary object containing the attributes as pairs
        /// of attribute name and attribute value</param>
        public virtual void SetAttributes(StringDictionary dictionary)
        {
            // StringDictionary stores its keys in lowercase, so attribute names arrive in
            // lowercase.
            foreach (System.Collections.DictionaryEntry de in dictionary)
            {
                m_currentElement.SetAttribute((string)de.Key, (string)de.Value);
            }
        }

        /// <summary>
        /// Sets attributes for the current element with the pairs of name-value passed as parameter.
        /// </summary>
        /// <param name="collection">A NameValueCollection containing the attributes pairs</param>
        public virtual void SetAttributes(NameValueCollection collection)
        {
            foreach (string key in collection.Keys)
            {
                m_currentElement.SetAttribute(key, collection[key]);
            }
        }

        /// <summary>
        /// Sets attributes for the current element with the dictionary passed as parameter.
        /// </summary>
        /// <param name="dictionary">a StringDictionary object containing the attributes as pairs
        /// of attribute name and attribute value</param>
        /// <param name="namespaceURI">The target namespace</param>
        public virtual void SetAttributes(StringDictionary dictionary, string namespaceURI)
        {
            foreach (System.Collections.DictionaryEntry de in dictionary)
            {
                m_currentElement.SetAttribute((string)de.Key, namespaceURI, (string)de.Value);
            }
        }

        /// <summary>
        /// Sets attributes for the current element with the pairs of name-value passed as parameter.
        /// </summary>
        /// <param name="collection">A NameValueCollection containing the attributes pairs</param>
        /// <param name="namespaceURI">The target namespace</param>
        public virtual void SetAttributes(NameValueCollection collection, string namespaceURI)
        {
            foreach (string key in collection.Keys)
            {
                m_currentElement.SetAttribute(key, namespaceURI, collection[key]);
            }

        }
        #region abbreviators: parent.CreateChild("child", "value") ******************************

        /// <summary>
        /// Holder for a pattern: parent.WalkTo("child").Value = "value"; parent.StepBack();
        /// </summary>
        /// <param name="name">Child name</param>
        /// <param name="innerText">Child value</param>
        /// <returns>Current XmlWalker</returns>
        public SmartXmlWalker CreateChild(string name, string innerText)
        {
            // Because WalkToNew moves this walker, StepBack returns it to the parent, leaving the
            // position unchanged after the call.
            WalkToNew(name, innerText);
            return StepBack();
        }

        /// <summary>
        /// Holder for a pattern: parent.WalkTo("child").Value = "value"; parent.StepBack();
        /// </summary>
        /// <param name="name">Child name</param>
        /// <param name="namespaceURI">The target namespace</param>
        /// <param name="innerText">Child value</param>
        /// <returns>Current walker</returns>
        public SmartXmlWalker CreateChild(string name, string namespaceURI, string innerText)
        {
            WalkToNew(name, namespaceURI, innerText);
            return StepBack();
        }
        #endregion

        #region abbreviator XPathEncode(expression)

        /// <summary>
        /// This function produces a string that can be used as a string literal in XPath.
        /// Should the value to be returned contain a quote or an apostrophe,
        /// the necessary arrangement must be done. 
        /// </summary>
        /// <param name="content">The string will be converted.</param>
        /// <returns>The converted string.</returns>
        public static string XPathEncode(string content)
        {
            // XPath string literals cannot escape a quote, so each apostrophe becomes a separate
            // "'" argument: "it's" gives concat('it',"'",'s','').
            string xpath = "concat(";

            int lastStart = 0;
            for (int i = 0; i < content.Length; i++)
            {
                if (content[i] == '\'')
                {
                    xpath += "'" + content.Substring(lastStart, i - lastStart) + "',";
                    lastStart = i + 1;
                    xpath += "\"'\",";
                }
            }

            // This compares with xpath.Length, not content.Length; since xpath is always longer,
            // this branch always runs and closes the call.
            if (lastStart < xpath.Length)
            {
                // The final '' argument makes sure concat always has at least two arguments.
                xpath += "'" + content.Substring(lastStart, content.Length - lastStart) + "','')";
            }
            return xpath;
        }


        #endregion
        #endregion

        #region properties

        /// <summary>
        /// Sets and/or gets the attribute.
        /// </summary>
        public string this[string attribute]
        {
            get
            {
                Debug.Assert(attribute != null, "Attribute parameter is null", "Can't access attribute with a null name!");
                return m_currentElement.GetAttribute(attribute);
            }
            set
            {
                Debug.Assert(attribute != null, "Attribute parameter is null", "Can't access attribute with a null name!");
                // Setting null removes the attribute instead of storing an empty value.
                if (value == null)
                {
                    m_currentElement.RemoveAttribute(attribute);
                }
                else
                {
                    SetAttribute(attribute, value);
                }
            }
        }
        #endregion

        public static void WalkThroughXmlReader(System.Xml.XmlReader reader, SharedTools.XMLTools.SmartXmlWalker walker)
        {

            while(reader.Read())
            {
                //We've reached an end, so close this element off
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    // Each end tag steps back to the parent, so the walker's position follows the
                    // reader's nesting.
                    walker.StepBack();

                }
                //We've found an element, walk to it
                else if (reader.NodeType == XmlNodeType.Element)
                {
                    // IsEmptyElement must be read before the attribute loop, because moving to the
                    // attributes changes what the reader reports.
                    bool isEmpty = reader.IsEmptyElement;
                    walker.WalkToNew(reader.Name);

                    while (reader.MoveToNextAttribute())
                        walker.SetAttribute(reader.Name, reader.Value);

                    //it's an empty element without an end node, so close it off
                    //<img />
                    if (isEmpty) walker.StepBack();
                }
                else if (reader.NodeType == XmlNodeType.Text)
                {
                    //Add the text after what the element already holds
                    walker.currentElement.AppendChild(walker.document.CreateTextNode(reader.Value));

                }

            }
        }

    }
}
