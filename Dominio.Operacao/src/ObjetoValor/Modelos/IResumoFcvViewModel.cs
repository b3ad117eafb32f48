/*
 * Wraps a ResumoFcvOP and exposes its code plus a one-line description built from its vehicle,
 * line, table, journey and trip counts.
 */
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;

namespace Dominio.Operacao.ObjetoValor.Modelos
{
    public class IResumoFcvViewModel
    {
        public ResumoFcvOP Resumo { get; private set; }

        public IResumoFcvViewModel(ResumoFcvOP resumo)
        {
            Resumo = resumo;
        }

        public int codigoFCV
        {
            get { return Resumo.Codigo; }
        }

        public string Descricao
        {
            get
            {
                // Gives "vehicle - line/table/journey - description - Viagens: done / planned".
                // The trip counts use N2 in the current culture, so 3 and 5 show as 3.00 and 5.00
                // under en-US.
                return string.Format("{0} - {1}/{2}/{3} - {4} - Viagens: {5} / {6}",
                Resumo.IdentificadorVeiculo,
                Resumo.IdentificadorLinha,
                Resumo.IdentificadorTabela,
                Resumo.IdentificadorJornada,
                Resumo.DescricaoLinha,
                Resumo.TextoViagensRealizadas,
                Resumo.TextoViagensPrevistas);
            }
        }
    }
}
