/*
 * Data carriers for convocation search. FiltroConvocacao holds the search criteria.
 * GeralFiltroConvocacao holds the matching convocations plus a FiltroContextoConvocacao of string
 * lists. NumeroOcorrenciaOV pairs a code with an occurrence count.
 */
using System;
using System.Collections.Generic;
using Dominio.Comum.ObjetoValor;

namespace Dominio.Motoristas.ObjetoValor
{
    public class FiltroContextoConvocacao
    {
        public List<string> ListaMotorista { get; set; }

        public List<string> ListaConvocacao { get; set; }

        public List<string> ListaAlarme { get; set; }

        public List<string> ListaOperacao { get; set; }
    }
    public class FiltroConvocacao
    {
        /// <summary>
        /// Leaves every member at its default: codes 0, flags and lists null.
        /// </summary>
        public FiltroConvocacao()
        {

        }

        public FiltroConvocacao(int codigoEmpresa, int codigoUsuario)
        {
            CodigoEmpresa = codigoEmpresa;
            CodigoUsuario = codigoUsuario;
        }

        public int CodigoEmpresa { get; set; }

        public int CodigoUsuario { get; set; }
        
        /// <summary>
        /// Nullable flags keep three states, so null can be told apart from false.
        /// </summary>
        public bool? Agendamento { get; set; }

        public bool? Finalizada { get; set; }

        public bool? Vencida { get; set; }

        public bool? Invalida { get; set; }

        public bool? SemAgendamento { get; set; }

        public List<int> ListaCodigoConvocacao { get; set; }

        public List<string> ListaMotorista { get; set; }

        public List<string> ListaAlarme { get; set; }

        public List<string> ListaOperacao { get; set; }

        public DateTime? DataDe { get; set; }

        public DateTime? DataAte { get; set; }

        public List<int> Chamadas { get; set; }

    }

    public class GeralFiltroConvocacao
    {
        public GeralFiltroConvocacao()
        {
            // Contexto starts as an empty instance rather than null, but its lists are still null.
            this.Contexto = new FiltroContextoConvocacao();
        }

        public IEnumerable<ConvocacaoMotoristaOV> ListaConvocacoes { get; set; }
        
        public FiltroContextoConvocacao Contexto { get; set; }
    }
    

    public class NumeroOcorrenciaOV
    {
        public int Codigo { get; set; }

        public int NumeroOcorrencia { get; set; }
    }
}
