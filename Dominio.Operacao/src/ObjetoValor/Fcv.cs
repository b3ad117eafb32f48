using Contexto.Operacao.Entidades;
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.Operacao.Enumeradores;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class Fcv : LinhaTabela
    {
        public LinhaTabelaVeiculo Veiculo
        {
            get
            {
                if (LinhasTabelasVeiculos != null && LinhasTabelasVeiculos.Count > 0)
                {
                    return LinhasTabelasVeiculos.FirstOrDefault();
                }
                else
                {
                    // With no vehicle, returns a new empty object rather than null, so the result
                    // is not a stored vehicle.
                    return new LinhaTabelaVeiculo();
                }
            }

        }

        /// <summary>
        /// Indica se a viagem possui alarmes
        /// </summary>
        public bool ComAlarmes 
        { 
            get
            {
                return VeiculosAlarmes != null && VeiculosAlarmes.Count > 0 && VeiculosAlarmes.Where(a => !a.Status.Equals("R") && !a.Status.Equals("D") && !a.Estornado.ToBool() && a.RegraOrigem != (int)MsgOrigemRegra.Interno).Count() > 0;
            }
        }

        /// <summary>
        /// Propriedade usada na Consulta de LinhasTabelasVeiculos.
        /// Colocado como propriedade para melhorar a performance, uma vez que retira vários acesso ao DB 
        /// na repetição da entidade.
        /// </summary>
        public int? QtdAlarmesPendentesNAcesso 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Retorna a Quantidade de Alarmes Pendentes sem informar o nível de acesso do alarme.
        /// </summary>
        public int QtdAlarmesPendentes 
        {
            get
            {
                // A preset count wins over counting the loaded alarms.
                if (QtdAlarmesPendentesNAcesso.HasValue) return QtdAlarmesPendentesNAcesso.Value;
                else if (ComAlarmes) 
                    return VeiculosAlarmes.Where(va => va != null && va.Status.Equals("P") && !va.Estornado.ToBool() && va.RegraOrigem != (int)MsgOrigemRegra.Interno).Count();
                else 
                    return 0;
            } 
        }

        /// <summary>
        /// Retorna a Quantidade de Alarmes Pendentes de acordo com o nível de acesso do alarme.
        /// </summary>
        /// <param name="nivelAcesso">Nivel de Acesso do Usuario</param>
        public int QtdAlarmesPendentesNivelAcesso(int nivelAcesso)
        {
            // The counting queries below read va.Status without a null check.
            if (ComAlarmes)
            {
                // If any alarm lacks its event, the access level is ignored for every alarm and
                // the plain count is returned.
                if (VeiculosAlarmes.Any(x => x.AlarmesEventos == null))
                {
                    return VeiculosAlarmes.Count(va => va != null && va.Status.Equals("P") && !va.Estornado.ToBool() && va.RegraOrigem != (int)MsgOrigemRegra.Interno);
                }

                return
                VeiculosAlarmes.Count(va => va != null && va.Status.Equals("P") && !va.Estornado.ToBool() && va.RegraOrigem != (int)MsgOrigemRegra.Interno && nivelAcesso <= va.AlarmesEventos.TipoUsuario.NivelAcesso);
            }
            else
                return 0; 
        }

        /// <summary>
        /// Propriedade usada na Consulta de LinhasTabelasVeiculos.
        /// Colocado como propriedade para melhorar a performance, uma vez que retira vários acesso ao DB 
        /// na repetição da entidade.
        /// </summary>
        public int? QtdAlarmesValidosNAcesso 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Retorna a Quantidade de Alarmes Válidos sem informar o nível de acesso do alarme.
        /// </summary>
        public int QtdAlarmesValidos
        {
            get
            {
                if (QtdAlarmesValidosNAcesso.HasValue) return QtdAlarmesValidosNAcesso.Value;
                else if (ComAlarmes)
                    return VeiculosAlarmes.Where(va => va != null && (va.Status.Equals("F") || va.Status.Equals("A")) && !va.Estornado.ToBool() && va.RegraOrigem != (int)MsgOrigemRegra.Interno).Count();
                else
                    return 0;
            }
        }

        /// <summary>
        /// Retorna a Quantidade de Alarmes Validos de acordo com o nível de acesso do alarme.
        /// </summary>
        /// <param name="nivelAcesso">Nivel de Acesso do Usuario</param>
        public int QtdAlarmesValidosNivelAcesso (int nivelAcesso)
        {
            if (ComAlarmes)
            {
                if (VeiculosAlarmes.Any(x => x.AlarmesEventos == null))
                {
                    return VeiculosAlarmes.Count(va => va != null && (va.Status.Equals("F") || va.Status.Equals("A")) && !va.Estornado.ToBool() && va.RegraOrigem != (int)MsgOrigemRegra.Interno);
                }

                return
                VeiculosAlarmes.Count(va => va != null && (va.Status.Equals("F") || va.Status.Equals("A")) && !va.Estornado.ToBool() && va.RegraOrigem != (int)MsgOrigemRegra.Interno && nivelAcesso <= va.AlarmesEventos.TipoUsuario.NivelAcesso);
            }
            else
                return 0; 
        }

        /// <summary>
        /// Propriedade usada na Consulta de LinhasTabelasVeiculos.
        /// Colocado como propriedade para melhorar a performance, uma vez que retira vários acesso ao DB 
        /// na repetição da entidade.
        /// </summary>
        public int? QtdAlarmesInvalidosNAcesso 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Retorna a Quantidade de Alarmes Inválidos sem informar o nível de acesso do alarme.
        /// </summary>
        public int QtdAlarmesInvalidos
        {
            get
            {
                if (QtdAlarmesInvalidosNAcesso.HasValue) return QtdAlarmesInvalidosNAcesso.Value;
                else if (ComAlarmes)
                    return VeiculosAlarmes.Where(va => va != null && va.Status.Equals("I") && !va.Estornado.ToBool() && va.RegraOrigem != (int)MsgOrigemRegra.Interno).Count();
                else
                    return 0;
            }
        }

        /// <summary>
        /// Retorna a Quantidade de Alarmes Inválidos de acordo com o nível de acesso do alarme.
        /// </summary>
        /// <param name="nivelAcesso">Nivel de Acesso do Usuario</param>
        public int QtdAlarmesInvalidosNivelAcesso(int nivelAcesso)
        {
            if (ComAlarmes)
            {
                if (VeiculosAlarmes.Any(x => x.AlarmesEventos == null))
                {
                    return VeiculosAlarmes.Count(va => va != null && va.Status.Equals("I") && !va.Estornado.ToBool() && va.RegraOrigem != (int)MsgOrigemRegra.Interno);
                }

                return
                 VeiculosAlarmes.Count(va => va != null && va.Status.Equals("I") && !va.Estornado.ToBool() && va.RegraOrigem != (int)MsgOrigemRegra.Interno && nivelAcesso <= va.AlarmesEventos.TipoUsuario.NivelAcesso);
            }
            else 
                return 0; 
        }

        /// <summary>
        /// verifica se a data de referência está entre o de e até
        /// </summary>
        public List<LinhaTerminal> BuscaTerminaisPorDataCorte(DateTime dtDe, DateTime dtAte)
        {

            // The third clause matches terminals whose ChegadaPrevista is before dtDe and whose
            // SaidaPrevista is after dtAte, spanning the whole range.
            return (from x in LinhasTerminaisOrigem where (x.ChegadaPrevista >= dtDe && x.ChegadaPrevista <= dtAte) || (x.SaidaPrevista >= dtDe && x.SaidaPrevista <= dtAte) || ((x.ChegadaPrevista < dtDe) && (x.SaidaPrevista > dtAte)) select x).ToList();
        }

        public string TextoViagensRealizadas
        {
            get
            {
                if (ViagensRealizadas.HasValue)
                    return ViagensRealizadas.Value.ToString("N2");
                
                return string.Empty;
            }
        }

        public string TextoViagensPrevistas
        {
            get
            {
                if (ViagensPrevistas.HasValue)
                    return ViagensPrevistas.Value.ToString("N2");
                
                return string.Empty;
            }
        }

        private Dictionary<int, string> informacoesAdicionaisAlarmes = new Dictionary<int, string>();
        public string GetInformacoesAdicionaisAlarme(int codigoAlarme)
        {
            if(informacoesAdicionaisAlarmes.ContainsKey(codigoAlarme))
                return informacoesAdicionaisAlarmes[codigoAlarme];

            return string.Empty;
        }

        public void AddInformacoesAdicionaisAlarme(int codigoAlarme, string informacoes)
        {
            // Dictionary.Add throws on a duplicate alarm code.
            informacoesAdicionaisAlarmes.Add(codigoAlarme, informacoes);
        }

        public List<int> CodigosTerminais
        {
            get
            {
                // The cache stays null while there are no terminals, so the lookup runs again on
                // later reads.
                if (_codigosTerminais == null)
			    {
                    if (Terminais != null && Terminais.Count > 0)
                    {
                        // Distinct group codes in first-seen order.
                        _codigosTerminais = Terminais.Select(t => t.CodigoGrupoEntidade).Distinct().ToList();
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

        private List<int> _codigosTerminais = null; 
    }
}
