/*
 * Builds display values for an alarm on top of VeiculoAlarme, using the inherited line table,
 * terminal codes, status and event data. TerminalInicio and TerminalFim look up terminals in
 * LinhasTabelas.Terminais by code and cache what they find in private fields. Enlace and
 * TerminaisComAlarme are built from those two lookups. Descricao caches a fallback text, and the
 * date, time and driver properties format raw values for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InfraEstrutura;
using Dominio.Operacao.Enumeradores;
using Dominio.Comum.Enumeradores;
using Contexto.Operacao.Entidades;

namespace Dominio.Operacao.ObjetoValor
{
    public class AlarmeComum : VeiculoAlarme
    {
        /// <summary>
        /// Hides the base member. Gives "start &gt; end" when both terminals resolve, for example
        /// "A &gt; B", otherwise the occurrence terminal's description, otherwise an empty string.
        /// </summary>
        public new string Enlace
        {
            get
            {
                if (TerminalInicio != null && TerminalFim != null)
                    return TerminalInicio.DescricaoTerminal + " > " + TerminalFim.DescricaoTerminal;
                else if (TerminalOcorrencia != null)
                    return TerminalOcorrencia.DescricaoTerminal;
                else
                    return string.Empty;
            }
        }

        public string InformacaoAdicional { get; set; }

        /// <summary>
        /// Finds the position of the occurrence terminal's code among the non-null terminals and
        /// returns the terminal one position later. With codes [10,20,30] and occurrence 20, the
        /// index goes 1 → 2, giving 30. If the code is absent, FindIndex gives -1, so the index
        /// becomes 0 and the first terminal is returned. If the occurrence is the last terminal,
        /// the index equals Count and the result is null.
        /// </summary>
        public LinhaTerminal TerminalProximo
        {
            get
            {
                if (CodigoRegistroTerminalOcorrenc.HasValue && CodigoRegistroTerminalOcorrenc.Value > 0)
                {
                    int indice = -1;

                    if (LinhasTabelas == null)
                        return null;

                    if (CodigoRegistroTerminalOcorrenc.HasValue)
                        indice = (from x in LinhasTabelas.Terminais where x != null select x).ToList().FindIndex(x => x.Codigo == CodigoRegistroTerminalOcorrenc.Value);

                    indice = indice + 1;

                    return indice < LinhasTabelas.Terminais.Count ? LinhasTabelas.Terminais.ToList()[indice] : null;

                }
                else
                {
                    return null;
                }

            }
        }

        private string _descricao;
        
        public string Descricao
        {
            get 
            {
                // A blank description is replaced by the event's user description and stored, so
                // later reads skip the lookup.
                if (string.IsNullOrWhiteSpace(_descricao) && AlarmesEventos != null)
                    _descricao = AlarmesEventos.DescricaoUsuario;

                return _descricao;
            }
            set { _descricao = value; }
        }

        private LinhaTerminal _terminalInicio;

        public LinhaTerminal TerminalInicio
        {
            get
            {
                // The lookup runs only while the cache is null, so a failed match is tried again
                // on the next read. A value assigned through the setter is never replaced.
                if (_terminalInicio == null)
                {
                    if (LinhasTabelas == null) 
                        return null;

                    if (CodigoRegistroTerminal.HasValue && LinhasTabelas.Terminais != null && LinhasTabelas.Terminais.Count > 0)
                        _terminalInicio = LinhasTabelas.Terminais.FirstOrDefault(x => x != null && x.Codigo == CodigoRegistroTerminal.Value);
                    
                }

                return _terminalInicio;
            }
            set
            {
                _terminalInicio = value;
            }
        }

        private LinhaTerminal _terminalFim;
        public LinhaTerminal TerminalFim
        {
            get
            {
                if (_terminalFim == null)
                {
                    if (LinhasTabelas == null)
                        return null;

                    if (CodigoRegistroTerminal.HasValue && LinhasTabelas.Terminais != null && LinhasTabelas.Terminais.Count > 0 )
                        _terminalFim = LinhasTabelas.Terminais.FirstOrDefault(x => x != null && x.Codigo == CodigoRegistroTerminal.Value + 1);
                }

                return _terminalFim;
            }

            set
            {
                _terminalFim = value;
            }
        }

        public List<LinhaTerminal> TerminaisComAlarme
        {
            get
            {
                // Null unless the terminal list is non-empty and both the start and end terminals
                // resolve.
                if ((LinhasTabelas != null && LinhasTabelas.Terminais != null && LinhasTabelas.Terminais.Count > 0) && TerminalFim != null && TerminalInicio != null)
                {
                    // Inclusive code range, sorted by Codigo. With start 7 and end 8 it returns
                    // those two terminals.
                    return (from lt in LinhasTabelas.Terminais where lt != null && ((lt.Codigo >= TerminalInicio.Codigo) && (lt.Codigo <= TerminalFim.Codigo)) select lt).OrderBy(t => t.Codigo).ToList();
                }
                else
                {
                    return null;
                }
            }
        }

        public string DescricaoFcv
        {
            get
            {
                // The placeholders are out of argument order: {4} is the journey identifier, {2}
                // the line description and {3} the first vehicle's identifier, giving
                // "line/table/journey - description - vehicle".
                return LinhasTabelas == null ? string.Empty : string.Format("{0}/{1}/{4} - {2} - {3}", LinhasTabelas.IdentificadorLinha, LinhasTabelas.IdentificadorTabela, LinhasTabelas.DescricaoLinha, LinhasTabelas.LinhasTabelasVeiculos != null && LinhasTabelas.LinhasTabelasVeiculos.Any() ? LinhasTabelas.LinhasTabelasVeiculos.FirstOrDefault().IdentificadorVeiculo : string.Empty, LinhasTabelas.IdentificadorJornada);
            }
        }

        public TiposAlarme? TipoAlarme
        {
            get
            {
                // RegraOrigem is cast directly to the enum. An unset rule gives null.
                return RegraOrigem.HasValue ?
                    (TiposAlarme)RegraOrigem.Value : (TiposAlarme?)null;
            }
        }
              
        public StatusAlarme StatusAlarme
        {
            get 
            {
                // Only "P" maps to Pendente. "F", "A", "I" and every other value map to
                // Tratamento.
                if (Status.Equals("F") || Status.Equals("A") || Status.Equals("I"))
                    return StatusAlarme.Tratamento;
                else if (Status.Equals("P"))
                    return StatusAlarme.Pendente;
                else
                    return StatusAlarme.Tratamento;
            }
        }

        public List<VeiculoAlarmeInfDin> InformacoesAlarmes
        {
            get
            {
                // Never returns null. The getter returns a new list, so adding to it does not
                // change VeiculosAlarmesInfDin.
                return VeiculosAlarmesInfDin != null && VeiculosAlarmesInfDin.Count > 0 ? VeiculosAlarmesInfDin.ToList() : new List<VeiculoAlarmeInfDin>();
            }
            set
            {
                VeiculosAlarmesInfDin = value;
            }
        }

        public string DataHora
        {
            get
            {
                string DataHoraAlarme = "";
                if (!this.DataHoraAlarme.IsNull())
                    DataHoraAlarme = this.DataHoraAlarme.Value.ToString();
                return DataHoraAlarme;
            }
        }

        public string DataAlarme
        {
            get
            {
                string DataAlarme = "";
                if (!DataHoraAlarme.IsNull())
                    DataAlarme = string.Format("{0:dd/MM}", this.DataHoraAlarme.Value);
                return DataAlarme;
            }
        }

        public string HoraAlarme
        {
            get
            {
                string HoraAlarme = "";
                if (!DataHoraAlarme.IsNull())
                    HoraAlarme = this.DataHoraAlarme.Value.ToShortTimeString();
                return HoraAlarme;
            }
        }
        public string InformacoesAdicionais
        {
            get
            {
                return this.InformacaoAdicional;
            }
        }

        private string _descricaoMotoristas;
        public string DescricaoMotorista
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_descricaoMotoristas))
                {
                    // Cut to the first 50 characters, so a 60-character value loses its last 10. A
                    // blank or whitespace value reads as an empty string.
                    return _descricaoMotoristas.Length > 50 ? _descricaoMotoristas.Substring(0, 50) : _descricaoMotoristas;
                }

                return string.Empty;
            }
            
            set { _descricaoMotoristas = value; }
        }

        public string IdentificadorMotorista { get; set; }
    }
}
