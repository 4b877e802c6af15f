using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace VideoOS.Installer.Common.Utilities
{
    /// <summary>
    /// Class that updates xml file with a source xml file
    /// </summary>
    public static class XmlUpdater
    {
        /// <summary>
        /// The method that updates an xml file with given source xml file
        /// </summary>
        /// <param name="pathToOldFile">The path for old source xml file with old values</param>
        /// <param name="pathToNewFile">The path of new source xml file which will be updated with values from the old file</param>
        /// <param name="pathToOutputFile">The path for the resultant updated file that will be created</param>
        /// <param name="startPoint">Xml Node where the updating process starts</param>
        public static void UpdateXmlFiles(string pathToOldFile, string pathToNewFile, string pathToOutputFile, Rules startPoint)
        {
            // The rules object is consulted for every element and attribute, so it must be
            // supplied before any file is touched.
            if (startPoint == null)
            {
                throw new ArgumentNullException(nameof(startPoint));
            }

            // The output starts as a copy of the new file, so anything the old file lacks keeps
            // its new value and the new structure is kept.
            createResultFile(pathToOutputFile, pathToNewFile);
            var newFileDoc = new XmlDocument();
            newFileDoc.Load(pathToNewFile);
            var oldFileDoc = new XmlDocument();
            oldFileDoc.Load(pathToOldFile);
            var resultDoc = new XmlDocument();
            resultDoc.Load(pathToOutputFile);

            var newFileNavigator = newFileDoc.CreateNavigator();
            var oldFileNavigator = oldFileDoc.CreateNavigator();
            var resultNavigator = resultDoc.CreateNavigator();

            var iterator = newFileNavigator.Select("//*");
            iterator.MoveNext(); // discard root node

            while (iterator.MoveNext())
            {
                // The path holds element names only, with no position predicates. Every
                // SelectSingleNode on it therefore returns the first match, and repeated sibling
                // elements all resolve to that first one.
                var xPath = GetNodeXpath(iterator);
                
                // start updating node points
                if (startPoint.UseValueFromNewFile(xPath))
                {
                    continue;
                }

                resultNavigator.MoveTo(resultNavigator.SelectSingleNode(xPath));

                if (resultNavigator.HasAttributes)
                {
                    var attributes = resultNavigator.Clone();
                    attributes.MoveToFirstAttribute();

                    do
                    {
                        var attributeXpath = GetAttributeXpath(attributes);

                        // Attributes are checked against the rules one by one, so a single
                        // attribute can keep its new value while the others take the old values.
                        if (!startPoint.UseValueFromNewFile(attributeXpath))
                        {
                            var oldNode = oldFileNavigator.SelectSingleNode(xPath);
                            if (oldNode != null)
                            {
                                oldFileNavigator.MoveTo(oldNode);

                                if (oldFileNavigator.HasAttributes)
                                {
                                    var oldFileAttribures = oldFileNavigator.Clone();

                                    // The old attribute is looked up by local name and by the
                                    // namespace of the old element, not of the attribute.
                                    if (oldFileAttribures.MoveToAttribute(attributes.Name,
                                        oldFileAttribures.NamespaceURI))
                                    {
                                        attributes.SetValue(oldFileAttribures.Value);
                                    }
                                }
                            }
                        }
                    } while (attributes.MoveToNextAttribute());
                }

                // Only leaf elements take old content, so the child layout of the new file is
                // never replaced.
                if (resultNavigator.SelectChildren(XPathNodeType.Element).Count == 0)
                {
                    var node = oldFileNavigator.SelectSingleNode(xPath);
                    // Missing or empty old content leaves the new value in place.
                    if (node != null && !string.IsNullOrEmpty(node.InnerXml))
                    {
                        resultNavigator.MoveTo(resultNavigator.SelectSingleNode(xPath));
                        resultNavigator.InnerXml = node.InnerXml;
                    }
                }
            }

            var xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            // This overwrites the copied file with the indented result.
            using (var writer = XmlWriter.Create(pathToOutputFile, xmlSettings))
            {
                resultDoc.WriteTo(writer);
                writer.Flush();
            }
        }

        /// <summary>
        /// Easy way to get the xpath of the attribute
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        private static string GetAttributeXpath(XPathNavigator attributes)
        {
            // Ancestors come back nearest first, including the owning element. Inserting each at
            // the front yields a root-first path, for example "/config/server/@port".
            var ancestors = attributes.SelectAncestors(XPathNodeType.Element, true);

            var output = new StringBuilder();
            output.Insert(0, "/@" + attributes.Name);

            foreach (XPathNavigator ancestor in ancestors)
            {
                output.Insert(0, "/" + ancestor.Name);
            }

            return output.ToString();
        }

        /// <summary>
        /// Easy way to get the xpath of the node
        /// </summary>
        /// <param name="nodes">the IEnumerable interface</param>
        /// <returns>The xpath of the node</returns>
        private static string GetNodeXpath(XPathNodeIterator nodes)
        {
            // Includes the current element itself, so for element b under root a the result is
            // "/a/b".
            var ancestors = nodes.Current.SelectAncestors(XPathNodeType.Element, true);

            var output = new StringBuilder();

            foreach (XPathNavigator ancestor in ancestors)
            {
                output.Insert(0, "/" + ancestor.Name);
            }
            return output.ToString();
        }

        /// <summary>
        /// Copies XML file content
        /// </summary>
        /// <param name="pathToOutputFile">Path where output resides</param>
        /// <param name="pathToNewFile">The path to the new file. This should contain the schema values</param>
        private static void createResultFile(string pathToOutputFile, string pathToNewFile)
        {
            var templateSrc = pathToNewFile;
            var dest = pathToOutputFile;
            System.IO.File.Copy(templateSrc, dest, true);
        }
    }
}
