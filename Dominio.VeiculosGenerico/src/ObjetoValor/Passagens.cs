/*
 * Groups a vehicle's position history for one passage with its details. Vehicle type, identifier,
 * plate, description and the start and end times are all derived from the Historico list on each
 * read, not stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.VeiculosGenerico;
using Area.Comum.Util;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /// <summary>
    /// Classe que representa o Objeto de Valor Passagem
    /// </summary>
    public class Passagens
    {        
        public List<HistoricoPassagem> Historico { get; set; }
        public DetalhesPassagem Detalhes { get; set; } 
        public int Veiculo { get; set; }

        /// <summary>
        /// These vehicle properties come from the first history entry and are null when Historico
        /// is empty; Historico itself must be set, as FirstOrDefault throws on null.
        /// </summary>
        public int? TipoVeiculo
        {
            get
            {
                return this.Historico.FirstOrDefault()?.TipoVeiculo;
            }
        }
      
        public string IdentificadorVeiculo
        {
            get
            {
                return this.Historico.FirstOrDefault()?.Identificador;
            }
        }

        public string PlacaVeiculo
        {
            get
            {
                return this.Historico.FirstOrDefault()?.Placa;
            }
        }

        public string DescricaoVeiculo
        {
            get
            {
                return this.Historico.FirstOrDefault()?.Descricao;
            }
        }

        public string DataInicioDisplay
        {
            get
            {
                // When DataInicio is null, string.Format writes it as an empty string, so the
                // display text is empty.
                return string.Format("{0:dd/MM/yyyy - HH:mm:ss}", this.DataInicio);
            }
        }

        public string DataFimDisplay
        {
            get
            {
                return string.Format("{0:dd/MM/yyyy - HH:mm:ss}", this.DataFim);
            }
        }

        public DateTime? DataInicio
        {
            get
            {                
                // Min over nullable values skips null timestamps and gives null for an empty list;
                // with entries at 10:00 and 10:05 plus one null, this gives 10:00 and DataFim
                // gives 10:05.
                return this.Historico.Min(x => x.DataHora);
            }
        }

        public DateTime? DataFim
        {
            get
            {
                return this.Historico.Max(x => x.DataHora);
            }
        }
    }

    public class DetalhesPassagem
    {
        public string Motorista { get; set; }
        public string Setor { get; set; }
        public string Operacao { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Controle { get; set; }
    }
}
