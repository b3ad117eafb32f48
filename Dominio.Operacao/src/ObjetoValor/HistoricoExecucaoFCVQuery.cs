/*
 * Serializable read model of one FCV execution. It holds terminals, links and tracking points, and
 * from them derives a display text, a vehicle, line codes and the actual start and end times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class HistoricoExecucaoFCVQuery
    {
        public HistoricoExecucaoFCVQuery()
        {
            Terminais = new List<HistoricoExecucaoFCVTerminalQuery>();
            Enlaces = new List<HistoricoExecucaoFCVEnlancesQuery>();
            Rastreamentos = new List<HistoricoExecucaoFCVRastreamentoQuery>();
        }

        public int Codigo { get; set; }
        public int? CodigoLinha { get; set; }
        public string IdentificadorLinha { get; set; }
        public string IdentificadorTabela { get; set; }
        public string IdentificadorJornada { get; set; }
        public string DescricaoLinha { get; set; }
        public IEnumerable<HistoricoExecucaoFCVTerminalQuery> Terminais { get; set; }
        public IList<HistoricoExecucaoFCVEnlancesQuery> Enlaces { get; set; }
        public IEnumerable<HistoricoExecucaoFCVRastreamentoQuery> Rastreamentos { get; set; }

        public string Descricao { get
            {
                // Characters other than word characters, dot and underscore become spaces, so
                // "Centro/Bairro" gives "Centro Bairro". A null DescricaoLinha makes Regex.Replace
                // throw.
                return IdentificadorLinha + " - " + IdentificadorTabela + "/" + IdentificadorJornada + " - " + Regex.Replace(DescricaoLinha, @"[^\w\._]", " ");
            }
        }

        public int? CodigoVeiculo
        {
            get
            {
                // Returns the first terminal's vehicle code that has a value, or null.
                return this.Terminais?.Where(x => x.CodigoVeiculo.HasValue).Select(x => x.CodigoVeiculo).FirstOrDefault();
            }
        }

        public IEnumerable<int?> CodigosLinhas
        {
            get
            {
                List<int?> codigosLinhas = new List<int?>();
                if (this.CodigoLinha.HasValue)
                {
                    codigosLinhas.Add(this.CodigoLinha);
                }

                // When CodigoLinha is set, only terminal codes equal to it qualify and are already
                // present, so the result is just that code. Otherwise the result is the distinct
                // non-null terminal codes.
                this.Terminais.Where(x => ((!this.CodigoLinha.HasValue && x.CodigoLinha.HasValue) || ((x.CodigoLinha.HasValue) && x.CodigoLinha.Value == this.CodigoLinha.Value))).Select(x => x.CodigoLinha).ToList().ForEach(codigoLinha =>
                {
                    if (!codigosLinhas.Any(x => x == codigoLinha))
                    {
                        codigosLinhas.Add(codigoLinha);
                    }
                });

                return codigosLinhas;
            }
        }

        public DateTime? Chegada
        {
            get
            {
                // Of the terminals with any recorded time, takes the one with the earliest planned
                // arrival and returns its arrival, or its departure if the arrival is missing.
                // Returns null when no terminal qualifies.
                return this.Terminais?
                    .Where(x => x.Chegada != null || x.Saida != null)
                    .OrderBy(x => x.ChegadaPrevista)
                    .Select(x => x.Chegada ?? x.Saida)
                    .FirstOrDefault();
            }
        }

        public DateTime? Saida
        {
            get
            {
                // Mirrors Chegada: takes the latest planned arrival and prefers that terminal's
                // departure over its arrival.
                return this.Terminais?
                    .Where(x => x.Chegada != null || x.Saida != null)
                    .OrderByDescending(x => x.ChegadaPrevista)
                    .Select(x => x.Saida ?? x.Chegada)
                    .FirstOrDefault();
            }
        }
    }
}
