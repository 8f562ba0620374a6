using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Tools
{
    /// <summary>
    /// Copies the &lt;runtime&gt; section from a source configuration file
    /// to a destination configuration file.
    /// The XML declaration and all non-whitespace content of the destination file is preserved
    /// (including the indentation and line breaks of the existing file).
    /// </summary>
    public static class RuntimeSectionCopier
    {
        private const string RuntimeName = "runtime";

        /// <summary>
        /// Copies the &lt;runtime&gt; element from <paramref name="sourcePath"/> to <paramref name="destinationPath"/>.
        /// If the destination already contains a &lt;runtime&gt; section, it is replaced with the source one,
        /// otherwise the source element is added to the destination.
        /// If the source does not contain a &lt;runtime&gt; section and
        /// <paramref name="removeIfMissingInSource"/> is true, the destination section is removed.
        /// </summary>
        /// <param name="sourcePath">The configuration file containing the &lt;runtime&gt; section to copy.</param>
        /// <param name="destinationPath">The configuration file to copy the &lt;runtime&gt; section to.</param>
        /// <param name="removeIfMissingInSource">If true, and the source has no &lt;runtime&gt; section,
        /// the destination &lt;runtime&gt; section is removed.</param>
        /// <returns>True when the destination file was changed, false when nothing was modified.</returns>
        public static bool CopyRuntimeSection(string sourcePath, string destinationPath, bool removeIfMissingInSource = false)
        {
            if (string.IsNullOrWhiteSpace(sourcePath))
            {
                throw new ArgumentException("Source path is required.", nameof(sourcePath));
            }

            if (string.IsNullOrWhiteSpace(destinationPath))
            {
                throw new ArgumentException("Destination path is required.", nameof(destinationPath));
            }

            if (!File.Exists(sourcePath))
            {
                throw new FileNotFoundException("Source config not found.", sourcePath);
            }

            if (!File.Exists(destinationPath))
            {
                throw new FileNotFoundException("Destination config not found.", destinationPath);
            }

            // Preserve whitespace so the destination keeps its line breaks and indentation.
            XDocument source = XDocument.Load(sourcePath, LoadOptions.PreserveWhitespace);
            XDocument destination = XDocument.Load(destinationPath, LoadOptions.PreserveWhitespace);

            XElement destinationRoot = destination.Root;
            if (destinationRoot == null)
            {
                throw new InvalidDataException($"'{destinationPath}' has no root element.");
            }

            // A source with no root element is treated like one with no runtime section rather
            // than as an error.
            XElement sourceRuntime = source.Root?.Element(RuntimeName);
            // Element looks up only direct children of the root with no namespace, so a runtime
            // element in a namespace or nested deeper is not found.
            XElement destinationRuntime = destinationRoot.Element(RuntimeName);

            if (sourceRuntime == null)
            {
                // Nothing to copy; optionally remove the stale section from the destination.
                if (!removeIfMissingInSource || destinationRuntime == null)
                {
                    return false;
                }

                // Dropping the whitespace before the element keeps an empty indented line from
                // being left where the section was.
                RemoveWithLeadingWhitespace(destinationRuntime);
                Save(destination, destinationPath);
                return true;
            }

            // Clone so the source section can be placed into the destination tree.
            XElement runtimeCopy = new XElement(sourceRuntime);

            // Only the first runtime child is replaced or removed; any further runtime elements in
            // the destination are left as they are.
            if (destinationRuntime != null)
            {
                // Replace the existing runtime section, keeping its position in the file.
                destinationRuntime.ReplaceWith(runtimeCopy);
            }
            else
            {
                // With no existing section, the copy goes after every other child of the root.
                AppendIndented(destinationRoot, runtimeCopy);
            }

            Save(destination, destinationPath);
            return true;
        }

        /// <summary>
        /// Appends a new element as the last child of <paramref name="parent"/>,
        /// reusing the indentation of the existing content (e.g. before &lt;/configuration&gt;).
        /// </summary>
        private static void AppendIndented(XElement parent, XElement child)
        {
            string indent = GetChildSeparator(parent);

            // When the parent ends with whitespace before its closing tag, that text is kept last
            // so the closing tag stays where it was; the new separator and element go in front of
            // it. Example: "\n</configuration>" becomes "\n  <runtime>...\n</configuration>" when
            // the indent is "\n  ".
            if (parent.LastNode is XText trailing && IsWhitespace(trailing))
            {
                // Insert before the closing-tag whitespace: keep "\n  " then the new element below.
                trailing.AddBeforeSelf(new XText(indent));
                trailing.AddBeforeSelf(child);
            }
            else
            {
                parent.Add(new XText(indent), child);
            }
        }

        /// <summary>
        /// Determines the whitespace that separates the parent element's opening tag <em>and</em> sibling elements
        /// from the non-whitespace content, based on the file's existing leading indentation.
        /// </summary>
        private static string GetChildSeparator(XElement parent)
        {
            XElement firstChild = parent.Elements().FirstOrDefault();
            // Only whitespace text directly before the first child element is used; a comment or
            // non-whitespace text there falls through to the default indent.
            if (firstChild?.PreviousNode is XText lead && IsWhitespace(lead))
            {
                int lastNewline = lead.Value.LastIndexOfAny(new[] { '\n', '\r' });
                // Use a new line followed by the same indentation that sits immediately before the child.
                if (lastNewline >= 0)
                {
                    // Only the part after the last line break is reused, so the line ending is
                    // normalised to Environment.NewLine. Example: a lead of "\r\n    " gives
                    // Environment.NewLine plus four spaces.
                    return Environment.NewLine + lead.Value.Substring(lastNewline + 1);
                }
            }

            // Fall back to a sensible indentation when the file has no leading text
            // (e.g. an element was the first thing inside the parent).
            return Environment.NewLine + "  ";
        }

        /// <summary>
        /// Removes the element along with its leading whitespace/newline, so the document stays tidy.
        /// </summary>
        private static void RemoveWithLeadingWhitespace(XElement element)
        {
            // Only a whitespace-only text node directly before the element is removed; other
            // preceding text is kept.
            if (element.PreviousNode is XText prev && IsWhitespace(prev))
            {
                prev.Remove();
            }

            element.Remove();
        }

        private static bool IsWhitespace(XText text)
        {
            return string.IsNullOrWhiteSpace(text.Value);
        }

        /// <summary>
        /// Saves the document to <paramref name="path"/> through a temporary file.
        /// </summary>
        private static void Save(XDocument doc, string path)
        {
            var settings = new XmlWriterSettings
            {
                // Keep the original formatting: do not re-indent or alter line endings of existing content.
                Indent = false,
                NewLineHandling = NewLineHandling.None,
                // Keep or drop the declaration to match the original file.
                OmitXmlDeclaration = doc.Declaration == null,
                // UTF-8 without BOM, the standard for .NET config files.
                Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false)
            };

            // The temporary file sits beside the destination, and any existing file with that name
            // is overwritten.
            string temp = path + ".tmp";
            using (XmlWriter writer = XmlWriter.Create(temp, settings))
            {
                doc.Save(writer);
            }

            // The document is written in full to the temporary file before the destination is
            // overwritten. If serialisation throws, the destination is left untouched, though the
            // temporary file may remain.
            File.Copy(temp, path, overwrite: true);
            File.Delete(temp);
        }
    }
}
