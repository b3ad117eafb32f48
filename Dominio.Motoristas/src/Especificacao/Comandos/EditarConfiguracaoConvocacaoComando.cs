/*
 * Carries a company's summons settings to be written onto its configuration record by the matching
 * handler, which finds that record by CodigoEmpresa and not by Codigo.
 */
using InfraEstrutura.Geral;

namespace Dominio.Motoristas.Especificacao.Comandos
{
    public class EditarConfiguracaoConvocacaoComando : Comando
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public int PeriodoReincidencia { get; set; }
        public int PrazoVencimentoConvocacao { get; set; }
        public string TermoRelatorio { get; set; }
        public string TermoConvocacao { get; set; }

        public EditarConfiguracaoConvocacaoComando()
        { }

        /// <summary>
        /// Parameter prazo fills PrazoVencimentoConvocacao and termo fills TermoRelatorio; the
        /// empty constructor leaves all values to be set through the properties.
        /// </summary>
        public EditarConfiguracaoConvocacaoComando(int codigo, int codigoEmpresa, int periodoReincidencia, int prazo, string termo, string termoConvocacao)
        {
            Codigo = codigo;
            CodigoEmpresa = codigoEmpresa;
            PeriodoReincidencia = periodoReincidencia;
            PrazoVencimentoConvocacao = prazo;
            TermoRelatorio = termo;
            TermoConvocacao = termoConvocacao;
        }
    }
}
