/*
 * HistoricoCamadasItem describes one vehicle with its colour, identifier and ColetaSetores list.
 * HistoricoCamadas groups those items with a sector, its Pacman entries, planned routes and
 * complete routes. HistoricoViewModel wraps one vehicle's processed history points with its
 * vehicle and vehicle-type codes.
 */
using System.Collections.Generic;

using Area.Comum.Helpers;
using Contexto.Setores.Entidades;
using Dominio.Setores.ObjetoValor;

namespace Area.Setores.ViewModel
{
    public class HistoricoCamadasItem
    {
        /// <summary>
        /// Every argument is optional. A missing vehicle code becomes 0, while the other values
        /// stay null.
        /// </summary>
        public HistoricoCamadasItem(int? codigoVeiculo = null, string identificador = null, object corVeiculo = null, List<ColetaSetores> historicoColetas = null)
        {
            this.CorVeiculo = corVeiculo;
            this.CodigoVeiculo = codigoVeiculo ?? 0;
            this.HistoricoColetas = historicoColetas;
            this.Identificador = identificador;
        }

        public object CorVeiculo { get; set; }
        public int CodigoVeiculo { get; set; }
        public List<ColetaSetores> HistoricoColetas { get; set; }

        public string Identificador { get; set; }
    }

    public class HistoricoCamadas
    {
        public List<Pacman> Pacmans { get; set; }
        public Setor Setor { get; set; }
        public List<HistoricoCamadasItem> Veiculos { get; set; }
        /// <summary>
        /// The setter is internal, so only code in this assembly can fill Planejado, unlike
        /// Completas.
        /// </summary>
        public IEnumerable<SetorRota> Planejado { internal set; get; }

        public IEnumerable<RotaCompletaSetor> Completas { set; get; }
    }

    public class HistoricoViewModel
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoTipoVeiculo { get; set; }
        public Cor Cor { get; set; }
        public int CodigoColeta { get; set; }
        public List<Models.HistoricoModel> Lista { get; set; }        
        public string Controle { get; set; }

        /// <summary>
        /// Only the list and the two codes are set here. Cor, CodigoColeta and Controle keep their
        /// defaults until assigned.
        /// </summary>
        public HistoricoViewModel(List<Models.HistoricoModel> historicoModel, int codigoVeiculo, int codigoTipoVeiculo)
        {
            this.Lista = historicoModel;            
            this.CodigoVeiculo = codigoVeiculo;
            this.CodigoTipoVeiculo = codigoTipoVeiculo;
        }
    }
}
