using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;

namespace InfraEstrutura.Utils
{
    /// <summary>
    /// Atribui uma chave para um atributo.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ChaveXmlAttribute : Attribute
    {
        /// <summary>
        /// The attribute is limited to fields, which covers enum members.
        /// </summary>
        public string Chave { get; set; }

        /// <summary>
        /// Atribui uma chave para um atributo.
        /// </summary>
        /// <param name="chave"></param>
        public ChaveXmlAttribute(string chave)
        {
            this.Chave = chave;
        }
    }

    /// <summary>
    /// Operaões de leitura XML.
    /// </summary>
    public static class XMLResourceReader
    {
        /// <summary>
        /// Returns an empty path when PathXMLResourceFile is absent.
        /// </summary>
        private static string GetPathXMLFile() { 
            return ConfigurationManager.AppSettings["PathXMLResourceFile"] != null ? ConfigurationManager.AppSettings["PathXMLResourceFile"].ToString() : string.Empty;
        }


        /// <summary>
        /// Faz Leitura no aquivo XML no pacht de rede
        /// </summary>
        /// <param name="element">valor da chave</param>
        /// <returns>Valor da Chave se existir. Caso contrário uma string em branco.</returns>
        public static string ReadXML(this Enum element)
        {
            // Falls back to the enum's Descricao when the lookup yields no rows, yields an empty
            // value, or throws.
            try
            {
                InfraEstrutura.Util.XMLRead xmlRead = new InfraEstrutura.Util.XMLRead();
                List<InfraEstrutura.Util.XMLReadParameter> linhaList = new List<InfraEstrutura.Util.XMLReadParameter>();
                string chaveValue = string.Empty;
                xmlRead.XMLPath = GetPathXMLFile();
                xmlRead.Paramenter = new InfraEstrutura.Util.XMLReadParameter() { ElementPath = element.XMLKey() };
                xmlRead.Run();
                linhaList = xmlRead.Result;
                if (InfraEstrutura.MetodosExtencao.GeralMetodoExtencao.HasItems(linhaList)) { 
                    // Only the first matching element is used.
                    chaveValue = linhaList.FirstOrDefault().ElementValue;
                }
                if (string.IsNullOrEmpty(chaveValue)) {
                    chaveValue = MetodosExtensao.Descricao(element);
                }
                return chaveValue;
            }
            catch (Exception ex)
            {
                // Debug.WriteLine is compiled only into DEBUG builds, so in release builds the
                // exception leaves no trace.
                Debug.WriteLine(ex.Message);
                return MetodosExtensao.Descricao(element);
            }
        }
    }
}
