namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// A link field row points to its link through CodigoConfiguracaoAppVinculacao.
    /// </summary>
    public class ConfiguracaoAppVinculacaoCampo
    {
        public int Codigo { get; set; }

        public int CodigoCampoTabelaVertical { get; set; }


        public string Identificador { get; set; }

        public int CodigoConfiguracaoAppVinculacao { get; set; }

        public int TipoCampoChaveRetorno { get; set; }

        public int TipoCampoTabelaVertical { get; set; }

        /// <summary>
        /// This navigation is named ConfiguracaoApp, but its type is ConfiguracaoAppVinculacao.
        /// </summary>
        public virtual ConfiguracaoAppVinculacao ConfiguracaoApp { get; set; }
    }
}
