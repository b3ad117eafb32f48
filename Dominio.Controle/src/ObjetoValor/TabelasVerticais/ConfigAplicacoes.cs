/*
 * One configuration item of an application, with a type, a required flag held as a string, a
 * string value and an optional boolean value, plus the choices it offers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;


namespace Dominio.Controle.ObjetoValor.TabelasVerticais
{
    public class ConfigAplicacoes
    {
        public int Codigo { get; set; }
        public int CodigoGrupo { get; set; }
        public string Descricao { get; set; }
        public int Tipo { get; set; }
        public string Obrigatorio { get; set; }
        public string MnemonicoTabelaVertical { get; set; }
        public string IdentificadorMobile { get; set; }
        public string Valor { get; set; }
        /// <summary>
        /// Nullable, so a missing value is kept distinct from false.
        /// </summary>
        public bool? ValorBool { get; set; }

        public IEnumerable<OpcoesConfigAplicacoes> OpcoesConfiguracoes { get; set; }
    }
}
