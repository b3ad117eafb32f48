/*
 * Builds the alarm views of an FcvOP record and the lines served by its terminals. AlarmesDetalhes
 * maps VeiculosAlarmes into AlarmeComum items, drops reversed and internally originated ones,
 * attaches extra information and sorts them by DataHoraAlarme. The pending, handled, invalid,
 * valid and treatment lists all read that list and filter it by the one-letter Status code. The
 * count properties read those filtered lists, so each read filters again. LinhasTerminais collects
 * distinct lines from Terminais and falls back to Linhas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using InfraEstrutura;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.Especificacao.Comparador;
using Aplicacao.Geral;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class FcvDE : FcvOP 
    {
        /// <summary>
        /// Cached mapped alarm list. It starts empty, so the first read with ComAlarmes set always
        /// builds it.
        /// </summary>
        private List<AlarmeComum> alarmes = new List<AlarmeComum>();
        
        public List<AlarmeComum> AlarmesDetalhes 
        {
            get 
            {   
                // The list is rebuilt when it is null or empty, or when its size differs from
                // VeiculosAlarmes.Count. The filter below can make the list shorter than
                // VeiculosAlarmes, and in that case every later read rebuilds it again.
                if (ComAlarmes && (alarmes == null || alarmes.Count == 0 || (alarmes != null && alarmes.Count > 0 && alarmes.Count != VeiculosAlarmes.Count)))
                {
                    // Registers the AutoMapper map from VeiculoAlarme to AlarmeComum before the
                    // mapping call that follows.
                    Mapper.CreateMap<Contexto.Operacao.Entidades.VeiculoAlarme, AlarmeComum>();

                    // Keeps only alarms that are not reversed (Estornado through ToBool) and whose
                    // RegraOrigem is not MsgOrigemRegra.Interno.
                    alarmes = VeiculosAlarmes.Where(va => !va.Estornado.ToBool() && (va.RegraOrigem != (int)MsgOrigemRegra.Interno)).MapearListaPara<AlarmeComum>().ToList();

                    // A failure here is logged and swallowed. Items after the failing one are left
                    // without InformacaoAdicional, and the list is still sorted and returned.
                    try
                    {
                        alarmes.Where(a => a != null).ToList().ForEach(a => a.InformacaoAdicional = GetInformacoesAdicionaisAlarme(a.Codigo));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }

                    alarmes = alarmes.OrderBy(a => a.DataHoraAlarme).ToList();
                }

                return alarmes;
            }
            // Replaces the cache directly. If ComAlarmes is set and the new size differs from
            // VeiculosAlarmes.Count, the next read rebuilds the list anyway.
            set { alarmes = value; }
        }

        private List<AlarmeComum> _alarmesPendentes = null;
        /// <summary>
        /// Pending alarms have Status "P". The list is refiltered on every read, and the field only
        /// holds the last result. When ComAlarmes is false, a new empty list is returned and the
        /// field is left unchanged.
        /// </summary>
        public List<AlarmeComum> AlarmesPendentes 
        { 
            get
            {
                if (ComAlarmes)
                    _alarmesPendentes = AlarmesDetalhes.Where(va => va != null && va.Status.Equals("P")).OrderBy(a => a.DataHoraAlarme).ToList();
                else 
                    return new List<AlarmeComum>();

                return _alarmesPendentes; 
            }
        }

        public List<AlarmeComum> AlarmesTratados 
        { 
            get 
            {
                // Handled alarms cover Status "F", "A" and "I", so this list is the union of
                // AlarmesValidos and AlarmesInvalidados.
                if (ComAlarmes)
                return AlarmesDetalhes.Where(va => va != null && (va.Status.Equals("F") || va.Status.Equals("A") || va.Status.Equals("I"))).OrderBy(a => a.DataHoraAlarme).ToList();
                else
                return new List<AlarmeComum>();
            }
        }

        private List<AlarmeComum> _alarmesInvalidos = null;
        public List<AlarmeComum> AlarmesInvalidados 
        { 
            get 
            {
                // Invalidated alarms have Status "I" and are refiltered on every read.
                if (ComAlarmes)
                    _alarmesInvalidos = AlarmesDetalhes.Where(va => va != null && va.Status.Equals("I")).OrderBy(a => a.DataHoraAlarme).ToList();
                else
                    return new List<AlarmeComum>();
                return _alarmesInvalidos; 
            }
        }


        private List<AlarmeComum> _alarmesValidos = null;
        public List<AlarmeComum> AlarmesValidos 
        { 
            get 
            {
                // Valid alarms have Status "F" or "A", so "I" is excluded from the handled set.
                if (ComAlarmes)
                    _alarmesValidos = AlarmesDetalhes.Where(va => va != null && (va.Status.Equals("F") || va.Status.Equals("A"))).OrderBy(a => a.DataHoraAlarme).ToList();
                else
                    return new List<AlarmeComum>();
                return _alarmesValidos;
            }
        }

        private List<AlarmeComum> _alarmesTratamento = null;
        public List<AlarmeComum> AlarmesTratamento
        {
            get
            {
                // The result is cached once it is non-empty and is only recomputed while empty.
                // Unlike the other lists, this one does not check ComAlarmes.
                if (_alarmesTratamento == null || _alarmesTratamento.Count == 0)
                {
                    if (AlarmesDetalhes != null)
                    {
                        // The target status is the upper-cased first letter of the enum name, so
                        // StatusAlarme.Tratamento compares against "T".
                        _alarmesTratamento = AlarmesDetalhes.Where(a => a.Status == StatusAlarme.Tratamento.ToString().Substring(0, 1).ToUpper()).OrderBy(a => a.DataHoraAlarme).ToList();
                    }
                }

                // Never returns null, even when AlarmesDetalhes is null.
                if (_alarmesTratamento == null)
                    _alarmesTratamento = new List<AlarmeComum>();

                return _alarmesTratamento;
            }
        }
        
        public int QtdAlarmesValidos 
        { 
            get 
            {
                // Reads AlarmesValidos, which refilters the list. The result is 0 when that list
                // is empty.
                return (AlarmesValidos != null && AlarmesValidos.Count > 0) ? AlarmesValidos.Count : 0;
            }
        }

        public int QtdAlarmesInvalidos 
        {
            get 
            {
                return (AlarmesInvalidados != null && AlarmesInvalidados.Count > 0) ? AlarmesInvalidados.Count : 0;
            }
        }

        public bool IncluirBI 
        {
            get 
            {
                // True only when Valido is exactly "T".
                return Valido != null && "T".Equals(Valido);
            }
        }

        public LinhaTerminalOP TerminalInicial { get; set; }

        public LinhaTerminalOP TerminalFinal { get; set; }

        public List<LinhaDE> LinhasTerminais
        {
            get 
            {
                // Builds one LinhaDE per terminal that has a CodigoLinha and removes duplicates
                // with ComparadorLinhaDE. The result is null when Terminais is null.
                var linhasTerminais = this.Terminais?.Where(t => t.CodigoLinha.HasValue)
                                                     .Select(t => new LinhaDE() 
                                                     { 
                                                         Codigo = t.CodigoLinha.GetValueOrDefault(), 
                                                         Descricao = t.DescricaoLinha, 
                                                         Identificador = t.IdentificadorLinha
                                                     })
                                                     .Distinct(ComparadorLinhaDE.Instance)
                                                     .ToList();

                // If no terminal carries a line but Linhas is set, the single Linhas entry is
                // returned as a one-item list.
                if(linhasTerminais != null && linhasTerminais.Count == 0 && this.Linhas != null) 
                    linhasTerminais.Add(new LinhaDE(){ Codigo = this.Linhas.Codigo, Descricao = this.Linhas.Descricao, Identificador = this.Linhas.Identificador });

                return linhasTerminais;
            }
        }
    }
}
