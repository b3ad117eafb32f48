/*
 * Maps one vertical table field into a ConfiguracaoAppVinculacao, with return-key and field type
 * codes.
 */
namespace Contexto.DemandaTarefa.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppVinculacaoCampo
    {
        public int Codigo { get; set; }

        public int CodigoCampoTabelaVertical { get; set; }

        public string Descricao { get; set; }
        public string Identificador { get; set; }

        public int CodigoConfiguracaoAppVinculacao { get; set; }

        public int TipoCampoChaveRetorno { get; set; }

        public int TipoCampoTabelaVertical { get; set; }

        /// <summary>
        /// The navigation is named ConfiguracaoApp but its type is ConfiguracaoAppVinculacao,
        /// matching CodigoConfiguracaoAppVinculacao.
        /// </summary>
        public virtual ConfiguracaoAppVinculacao ConfiguracaoApp { get; set; }
    }
}
