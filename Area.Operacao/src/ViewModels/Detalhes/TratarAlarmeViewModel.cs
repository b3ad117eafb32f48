/*
 * Holds the form state for handling an alarm: the alarm and FCV codes, the terminals, operations
 * and justification options to choose from, the chosen values, status, notes and grouped alarms.
 * The constructor starts outside edit mode with empty terminal and option lists. VeiculosComboio,
 * Operacoes and GrupoAlarmes stay null until set.
 */
using Contexto.Operacao.Entidades;
using Dominio.Comum.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class TratarAlarmeViewModel
    {
        public TratarAlarmeViewModel()
        {
            Edicao = false;
            Terminais = new List<LinhaTerminalDE>();
            Justificativas = new List<SelectListItem>();
            JustificativasInvalidacao = new List<SelectListItem>();
        }

        public int CodigoAlarme { get; set; }
        public int CodigoFCv { get; set; }
        public List<VeiculoComboioViewModel> VeiculosComboio { get; set; }
        
        public int? CodigoTerminalOcorrecia { get; set; }
        /// <summary>
        /// TipoAlarme, Terminais and both option lists are public fields, not properties, so the
        /// ASP.NET MVC default model binder, which binds properties, does not fill them from a
        /// post.
        /// </summary>
        public TiposAlarme TipoAlarme;
        public List<LinhaTerminalDE> Terminais;
        public IEnumerable<Contexto.Comum.Entidades.Operacoes> Operacoes { get; set; }
        public IEnumerable<SelectListItem> Justificativas;
        public int JustificativaSelecionada { get; set; }
        public IEnumerable<SelectListItem> JustificativasInvalidacao;
        public int JustificativaInvalidacaoSelecionada { get; set; }
        public string Status { get; set; }
        public string StatusSelecionado { get; set; }
        public string Observacao { get; set; }
        public bool Edicao { get; set; }
        public bool TratarHorariosManualmente { get; set; }

        public List<TratarGrupoAlarmesViewModel> GrupoAlarmes { get; set; }

        public bool ExisteConvocacaoParaOAlarme { get; set; }
    }

    public class TratarGrupoAlarmesViewModel
    {
        public int Codigo { get; set; }
        public int? CodigoTerminalOcorrencia { get; set; }
        public int CodigoLinha { get; set; }

        /// <summary>
        /// Starts with zero codes and no occurrence terminal, the same values C# defaults would
        /// give.
        /// </summary>
        public TratarGrupoAlarmesViewModel()
        {
            Codigo = 0;
            CodigoTerminalOcorrencia = null;
            CodigoLinha = 0;
        }
    }
    public class VeiculoComboioViewModel
    {
        public VeiculoComboioViewModel() { }

        /// <summary>
        /// Selecionado is not a constructor argument and starts false.
        /// </summary>
        public VeiculoComboioViewModel(int codigoVeiculo, int codigoFCV, int registroTerminal, string identificador)
        {
            this.CodigoVeiculo = codigoVeiculo;
            this.CodigoFCV = codigoFCV;
            this.RegistroTerminal = registroTerminal;
            this.Identificador = identificador;
        }

        public int CodigoVeiculo
        {
            get;
            set;
        }

        public int CodigoFCV
        {
            get;
            set;
        }

        public int RegistroTerminal
        {
            get;
            set;
        }

        public string Identificador
        {
            get;
            set;
        }

        public bool Selecionado
        {
            get;
            set;
        }
    }
}
