using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.Especificacao;
using Dominio.Operacao.Especificacao.Comparador;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Contexto.Comum.Entidades;
using Empresa = Contexto.Comum.Entidades.Empresa;
using Operacoes = Contexto.Operacao.Entidades.Operacoes;

namespace Area.Operacao.ViewModels.Detalhes
{
    /// <summary>
    /// Data for the FCV screen; names marked below are bound by the view and must stay as they are.
    /// </summary>
    public class FcvViewModelDE
    {
        // Não alterar o nome dessa propriedade, porque ela é usada na view do FCV
        public FcvDE Fcv { get; set; }
        // Não alterar o nome dessa propriedade, porque ela é usada na view do FCV
        public List<LinhaMotorista> Motoristas { get; set; }
        // Não alterar o nome dessa propriedade, porque ela é usada na view do FCV
        public List<LinhaCobrador> Cobradores { get; set; }
        // Não alterar o nome dessa propriedade, porque ela é usada na view do FCV
        public Empresa Empresa { get; set; }

        public bool FormatoTerminal { get; set; }

        private string _BI;
        /// <summary>
        /// Always returns the exclude label, because the flag is fixed to true.
        /// </summary>
        public string BI
        {
            get
            {
                _BI = Area.Operacao.App_GlobalResources.Detalhes.LabelIncluirBI;
                bool siempre = true;
                if (siempre)
                {
                    _BI = Area.Operacao.App_GlobalResources.Detalhes.LabelExcluirBI;
                }
                return _BI;
            }
        }

        private string _Valido;
        /// <summary>
        /// Always returns the string "false".
        /// </summary>
        public string Valido
        {
            get
            {
                _Valido = "true";
                bool siempre = true;
                if (siempre)
                {
                    _Valido = "false";
                }
                return _Valido;
            }
        }

        public List<LinhaEnlace> Enlaces { get; set; }

        private List<LinhaDE> _LinhasDosTerminais = null;
        /// <summary>
        /// Each read returns a new list without duplicates, as judged by ComparadorLinhaDE, so
        /// changes to the returned list are not kept; null stays null.
        /// </summary>
        public  List<LinhaDE> LinhasDosTerminais
        {
            get
            {
                if (_LinhasDosTerminais != null)
                {
                    return this._LinhasDosTerminais.Distinct(ComparadorLinhaDE.Instance).ToList<LinhaDE>();
                }
                else
                {
                    return null;
                }
            }
            set
            {
                this._LinhasDosTerminais = value;
            }
        }
        
        /// <summary>
        /// Collects each distinct operation across the terminals, matched by code. Returns null
        /// unless at least two are found, so the screen gets a list only when there is a choice.
        /// </summary>
        public IEnumerable<Operacoes> Operacoes
        {
            get 
            {
                IEnumerable<Operacoes> result = null;

                // Popula lista de operacoes de todos os terminais
                if (Fcv != null && Fcv.Terminais != null && Fcv.Terminais.Count > 0) 
                {
                    List<Operacoes> operacoes = new List<Operacoes>();
                    int opcoes = 0;

                    foreach (LinhaTerminal terminal in Fcv.Terminais)
                    {
                        if (terminal.CodigoOperacao.HasValue)
                        {
                            opcoes = operacoes.Count(o => o.Codigo == terminal.CodigoOperacao.Value);

                            if (opcoes == 0 && terminal.Operacao != null)
                                operacoes.Add(terminal.Operacao);
                        }
                    }

                    if (operacoes != null && operacoes.Count > 1)
                        result = operacoes.AsEnumerable();


                }

                return result;
                
            }
        }

        /// <summary>
        /// Retornar uma nova configuração de uma operação de enlace baseado no numero de grupo entidade de chegada do terminal
        /// </summary>
        /// <param name="terminal"></param>
        /// <returns></returns>
        public ConfiguracaoEnlace ConfiguracaoPorGrupoEntidade(Contexto.Operacao.Entidades.LinhaTerminal terminal)
        { 
            ConfiguracaoEnlace result = null;
            LinhaEnlace enlaceTerminal = null;
           
            //Busca o enlace emoque o CodigoGrupoEntidade de inicio seja o mesmo do terminal
            if (this.Enlaces != null && this.Enlaces.Count > 0)
            {
                enlaceTerminal = this.Enlaces.Where(e => e.CodigoGrupoEntidadeIni.Equals(terminal.CodigoGrupoEntidade)).FirstOrDefault();

                if (enlaceTerminal != null) 
                {
                    result = new ConfiguracaoEnlace(enlaceTerminal, terminal, this.Empresa);
                }
            }
            return result;

        }

        // Não alterar o nome dessa propriedade, porque ela é usada na view do FCV
        public int? LinhaAtual { get; set; }

        public int? OperacaoAtual { get; set; }

        // Não alterar o nome dessa propriedade, porque ela é usada na view do FCV
        public List<int> PermissoesUsuario { get; set; }
    }
}
