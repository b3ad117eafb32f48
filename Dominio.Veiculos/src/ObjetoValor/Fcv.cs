/*
 * Extends the LinhaTabela entity with views derived from its inherited collections. These are the
 * first linked vehicle, alarm counts by status that skip reversed and internal-origin alarms, and
 * terminals within a date window. It also formats trip counts, stores text per alarm and caches
 * the distinct terminal group codes.
 */
using Contexto.Veiculos;
using Contexto.Veiculos.Entidades;
using Dominio.Operacao.Enumeradores;
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Veiculos.ObjetoValor
{    
    [Serializable]
    public class Fcv : LinhaTabela
    {        
        /// <summary>
        /// Never null: with no linked vehicles it returns a new empty LinhaTabelaVeiculo, a fresh
        /// one on each call that is not added to the collection.
        /// </summary>
        public LinhaTabelaVeiculo Veiculo
        {
            get
            {
                if (this.LinhasTabelasVeiculos != null && this.LinhasTabelasVeiculos.Count > 0)
                {
                    return this.LinhasTabelasVeiculos.FirstOrDefault();
                }
                else return new LinhaTabelaVeiculo();
            }            
        }

        /// <summary>
        /// True only when at least one alarm is neither reversed nor of internal origin; the three
        /// counters below return 0 otherwise and apply the same exclusions.
        /// </summary>
        public bool ComAlarmes { get { return this.VeiculosAlarmes != null && this.VeiculosAlarmes.Count > 0 && this.VeiculosAlarmes.Where(a => !a.Estornado.ToBool() && a.RegraOrigem != (int)MsgOrigemRegra.Interno).Count() > 0; } }
        public int QtdAlarmesPendentes
        {
            get
            {
                if(ComAlarmes) return this.VeiculosAlarmes.Where(va => va != null &&  va.Status.Equals("P") && !va.Estornado.ToBool() && va.RegraOrigem != (int)MsgOrigemRegra.Interno).Count();
                else return 0;
            }
        }        
        public int QtdAlarmesValidos
        {
            get
            {
                if (ComAlarmes) return this.VeiculosAlarmes.Where(va => va != null && (va.Status.Equals("F") || va.Status.Equals("A")) && !va.Estornado.ToBool() && va.RegraOrigem != (int)MsgOrigemRegra.Interno).Count();
                else return 0;
            }
        }

        public int QtdAlarmesInvalidos
        {
            get
            {
                if (ComAlarmes) return this.VeiculosAlarmes.Where(va => va != null && va.Status.Equals("I") && !va.Estornado.ToBool() && va.RegraOrigem != (int)MsgOrigemRegra.Interno).Count();
                else return 0;
            }
        }

        /// <summary>
        /// Example with range 10:00–11:00: arrival 09:50 with departure 10:10 is kept, while
        /// arrival 09:00 with departure 09:30 is dropped.
        /// </summary>
        public List<LinhaTerminal> BuscaTerminaisPorDataCorte(DateTime dtDe, DateTime dtAte)
        {
            // Keeps terminals whose planned arrival or departure falls inside the inclusive range.
            // The last clause keeps terminals that arrive before dtDe and depart after dtAte,
            // spanning the whole range.
            return 
                (from t in this.LinhasTerminaisOrigem
                 where ((t.ChegadaPrevista >= dtDe && t.ChegadaPrevista <= dtAte) || (t.SaidaPrevista >= dtDe && t.SaidaPrevista <= dtAte)) || ((t.ChegadaPrevista < dtDe) && (t.SaidaPrevista > dtAte))
                 select t).ToList();
        }

        /// <summary>
        /// A null count gives an empty string; otherwise "N2" formats two decimals with group
        /// separators in the current culture.
        /// </summary>
        public string TextoViagensRealizadas { get { return this.ViagensRealizadas.HasValue ? this.ViagensRealizadas.Value.ToString("N2") : string.Empty; } }
        public string TextoViagensPrevistas { get { return this.ViagensPrevistas.HasValue ? this.ViagensPrevistas.Value.ToString("N2") : string.Empty; } }

        private Dictionary<int, string> informacoesAdicionaisAlarmes = new Dictionary<int, string>();
        public string GetInformacoesAdicionaisAlarme(int codigoAlarme)
        {
            if (informacoesAdicionaisAlarmes.ContainsKey(codigoAlarme))
                return informacoesAdicionaisAlarmes[codigoAlarme];
            else return string.Empty;
        }
        /// <summary>
        /// Dictionary.Add throws ArgumentException if the alarm code already has text, and reads of
        /// an unknown code return an empty string.
        /// </summary>
        public void AddInformacoesAdicionaisAlarme(int codigoAlarme, string informacoes)
        {
            informacoesAdicionaisAlarmes.Add(codigoAlarme, informacoes);
        }

        private List<int> _codigosTerminais = null;

        /// <summary>
        /// Computed lazily from Terminais and then cached. If Terminais is null or empty it returns
        /// null and retries on the next read. Once cached it ignores later changes to Terminais,
        /// and assigning null forces a recompute.
        /// </summary>
        public List<int> CodigosTerminais {
            get
            {
                if(_codigosTerminais == null)
                {
                    if(this.Terminais != null && this.Terminais.Count > 0)
                    {
                        _codigosTerminais = (from t in Terminais select t.CodigoGrupoEntidade).Distinct().ToList();
                    }
                    return _codigosTerminais;
                }
                else
                {
                    return _codigosTerminais;
                }
            }
            set
            {
                _codigosTerminais = value;
            }
        }
    }
}
