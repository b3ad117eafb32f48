/*
 * Carries the vehicle grid rows with the filter and sensor data, and derives the option lists for
 * the client's filters from those rows. Each derived list is built fresh on every read by
 * projecting VeiculosGrid and removing duplicates. When VeiculosGrid is null, every derived list
 * is an empty list rather than null. Each read enumerates VeiculosGrid again, so a deferred query
 * behind it runs once per property access.
 */
using Area.Comum.Util;
using Area.VeiculosGenerico.Controllers;
using InfraEstrutura;
using Dominio.VeiculosGenerico.ObjetoValor;
using System;
using System.Collections.Generic;
using System.Linq;
using Area.VeiculosGenerico.Models;

namespace Area.VeiculosGenerico.ViewModel
{
    public class VeiculosViewModel
    {
        public FiltrosVeiculosModel Filtros { get; set; }

        public List<Int32> TiposVeiculos
        {
            get
            {
                if (VeiculosGrid != null)
                    return VeiculosGrid.Select(v => v.TipoVeiculo).Distinct().ToList();

                return new List<int>();
            }
        }


        /// <summary>
        /// Text and Value are both the type number as a string, so type 3 gives Text "3" and Value
        /// "3".
        /// </summary>
        public List<ItemSelecionavel> TiposVeiculosObjeto
        {
            get
            {
                if (VeiculosGrid != null)
                {
                    List<ItemSelecionavel> itens = new List<ItemSelecionavel>();
                    var tipos = VeiculosGrid.Select(v => v.TipoVeiculo).Distinct().ToList();

                    tipos.ForEach(v => itens.Add(new ItemSelecionavel { Text = v.ToString(), Value = v.ToString() }));

                    return itens;
                }

                return new List<ItemSelecionavel>();
            }
        }

        public List<String> IdentificadoresVeiculos
        {
            get
            {
                if (VeiculosGrid != null)
                    return VeiculosGrid.Select(v => v.Identificador).Distinct().ToList();

                return new List<String>();
            }
        }

        public List<String> DescricoesVeiculos
        {
            get
            {
                if (VeiculosGrid != null)
                    return VeiculosGrid.Select(v => v.Descricao).Distinct().ToList();

                return new List<String>();
            }
        }

        public List<String> PlacasVeiculos
        {
            get
            {
                if (VeiculosGrid != null)
                    return VeiculosGrid.Select(v => v.Placa).Distinct().ToList();

                return new List<String>();
            }
        }

        public List<String> NumerosSeriesVeiculos
        {
            get
            {
                if (VeiculosGrid != null)
                    return VeiculosGrid.Select(v => v.NumeroSerie).Distinct().ToList();

                return new List<String>();
            }
        }

        /// <summary>
        /// The two fixed connection options, "T" and "F", are returned only once grid rows exist;
        /// before that the list is empty.
        /// </summary>
        public List<ItemSelecionavel> StatusAvl
        {
            get
            {
                if (VeiculosGrid != null)
                {
                    List<ItemSelecionavel> source = new List<ItemSelecionavel>();

                    source.Add(new ItemSelecionavel { Text = "Conectado", Value = "T" });
                    source.Add(new ItemSelecionavel { Text = "Desconectado", Value = "F" });

                    return source;
                }

                return new List<ItemSelecionavel>();
            }
        }

        /// <summary>
        /// Ignition options are fixed as L, D and 0 for unknown, and like StatusAvl they are empty
        /// until VeiculosGrid is set.
        /// </summary>
        public List<ItemSelecionavel> StatusIgnicao
        {
            get
            {
                if (VeiculosGrid != null)
                {
                    List<ItemSelecionavel> source = new List<ItemSelecionavel>
                    {
                        new ItemSelecionavel {Text = "Ligada", Value = "L"},
                        new ItemSelecionavel {Text = "Desligada", Value = "D"},
                        new ItemSelecionavel {Text = "Desconhecida", Value = "0"}
                    };

                    return source;
                }

                return new List<ItemSelecionavel>();
            }
        }

        public IEnumerable<VeiculoItemGrid> VeiculosGrid { get; set; }
        
        /// <summary>
        /// Built once per instance by the helper, called with true, when the view model is
        /// constructed.
        /// </summary>
        public List<ItemSelecionavel> ColunasVisiveis
            = Helpers.GerarListaEnumeradores.ListaColunasVisiveis(true);

        public Sensores Sensores { get; set; }
    }
}
