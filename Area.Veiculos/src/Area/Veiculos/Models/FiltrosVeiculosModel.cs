using Area.Veiculos.ViewModel;
using Dominio.Veiculos.ObjetoValor;
using System.Web;

namespace Area.Veiculos.Models
{
    /// <summary>
    /// Classe model de filtros de pesquisa de veículos
    /// </summary>
    public class FiltrosVeiculosModel
    {
        /// <summary>
        /// Construtor do FiltrosVeiculosModel
        /// </summary>
        public FiltrosVeiculosModel()
        {
            // Only FiltrosDisponiveis gets a default; FiltrosViewModel stays null until it is
            // assigned.
            FiltrosDisponiveis = new FiltrosDisponiveisVE();
        }

        /// <summary>
        /// Atributo que representa os filtros disponíveis na pesquisa de veículo
        /// </summary>
        public FiltrosDisponiveisVE FiltrosDisponiveis { get; set; }

        /// <summary>
        /// Atributo que representa a viewmodel de configuração de filtros da pesquisa de veículo
        /// </summary>
        public FiltrosVeiculosViewModel FiltrosViewModel { get; set; }

    }
}
