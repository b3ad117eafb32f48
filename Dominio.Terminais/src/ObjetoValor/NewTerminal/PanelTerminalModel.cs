/*
 * Panel-to-terminal data contract for Newtonsoft.Json. Each JsonProperty name matches its C# name,
 * so the serialized keys stay the same even if a property is renamed.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dominio.Terminais.ObjetoValor.NewTerminal
{
    public class PanelTerminalModel
    {
        [JsonProperty(PropertyName = "CodigoPainel")]
        public string CodigoPainel { get; set; }

        [JsonProperty(PropertyName = "QtdEnlaces")]
        public int QtdEnlaces { get; set; }

        [JsonProperty(PropertyName = "CodigoTemplate")]
        public int CodigoTemplate { get; set; }

        [JsonProperty(PropertyName = "DescricaoTemplate")]
        public string DescricaoTemplate { get; set; }

        [JsonProperty(PropertyName = "Terminal")]
        public string Terminal { get; set; }

        [JsonProperty(PropertyName = "TerminalOrigem")]
        public string TerminalOrigem { get; set; }

        /// <summary>
        /// Linhas is not initialized, so it stays null unless it is set or present in the JSON.
        /// </summary>
        [JsonProperty(PropertyName = "Linhas")]
        public List<string> Linhas { get; set; }
    }
}
