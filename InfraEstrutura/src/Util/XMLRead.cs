/*
 * Reads single values from an XML file by XPath. Callers set XMLPath, add XMLReadParameter
 * entries, call Run, then read the same entries back through Result with Element and ElementValue
 * filled in. Run does nothing unless the path is non-empty, the file exists and the list passes
 * HasItems. Each ElementPath is evaluated against the document element and the first matching node
 * fills its parameter.
 */
using InfraEstrutura.MetodosExtencao;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace InfraEstrutura.Util
{
    public class XMLRead
    {
        private List<XMLReadParameter> parameters = new List<XMLReadParameter>();
        private string xmlFilePath = string.Empty;

        public string XMLPath
        {
            set
            {
                this.xmlFilePath = value;
            }
            get
            {
                return this.xmlFilePath;
            }
        }
        /// <summary>
        /// Write-only; each assignment appends, it never replaces earlier entries.
        /// </summary>
        public XMLReadParameter Paramenter
        {
            set
            {
                this.parameters.Add(value);
            }
        }
        /// <summary>
        /// Appends the whole list to the existing entries.
        /// </summary>
        public List<XMLReadParameter> Paramenters
        {
            set
            {
                this.parameters.AddRange(value);
            }
        }
        /// <summary>
        /// Returns the internal list itself, holding the same objects the caller passed in and Read
        /// fills.
        /// </summary>
        public List<XMLReadParameter> Result
        {
            get
            {
                return this.parameters;
            }
        }

        /// <summary>
        /// When a precondition fails this returns without reading and without signalling.
        /// </summary>
        public void Run()
        {
            if (this.IsInitialized())
            {
                Read();
            }
        }
        private bool IsInitialized()
        {
            bool returnValue = true;

            returnValue = returnValue && (!string.IsNullOrEmpty(this.xmlFilePath));
            returnValue = returnValue && (File.Exists(this.xmlFilePath));
            returnValue = returnValue && (this.parameters.HasItems());

            return returnValue;
        }
        private void Read()
        {
            try
            {
                XmlDocument _doc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                _doc.XmlResolver = null;
                _doc.Load(this.xmlFilePath);

                foreach (XMLReadParameter _param in this.parameters)
                {
                    try
                    {
                        // A path with no match leaves that parameter's Element and ElementValue
                        // untouched.
                        XmlNode _node = _doc.DocumentElement.SelectSingleNode(_param.ElementPath);
                        if (_node != null)
                        {
                            _param.Element = _node.Name;
                            _param.ElementValue = _node.InnerText;
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(ex.Message);
                        Logger.Error(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }

    }
    public class XMLReadParameter
    {
        public string ElementPath { get; set; }
        public string ElementValue { get; set; }
        public string Element { get; set; }
    }
}
