/*
 * Gathers the FCV data, periods, user permissions and the user's line codes for the details page,
 * and turns the FCV's terminal lines into JSON for the view. When the user has line codes, only
 * lines whose code is among them are listed; otherwise every line is.
 */
using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class DetalhesViewModel
    {
        public DetalhesViewModel()
        {
            // Permissions start as an empty list; LinhasUsuario is not set here.
            Permissoes = new List<Contexto.Comum.Entidades.Perfil>();
        }
        // Não alterar o nome dessa propriedade, porque ela é usada na view do FCV
        public FcvDE Fcv { get; set; }
        // Não alterar o nome dessa propriedade, porque ela é usada na view do FCV
        public List<Periodo> Periodos { get; set; }
        public string ListaLinhas
        {
            get
            {
                if (LinhasUsuario.Count() > 0)
                {
                    // Each line becomes "Identificador - Descricao" with both display flags off,
                    // e.g. identifier "100" and description "Centro" give "100 - Centro".
                    return Fcv.LinhasTerminais.Where(e => LinhasUsuario.Contains(e.Codigo)).Select(l => new LinhaViewModel() { Codigo = l.Codigo, Descricao = string.Format("{0} - {1}", l.Identificador, l.Descricao), Show = false, ShowInativos = false }).ToList().ToJson();
                }
                else
                {
                    return Fcv.LinhasTerminais.Select(l => new LinhaViewModel() { Codigo = l.Codigo, Descricao = string.Format("{0} - {1}", l.Identificador, l.Descricao), Show = false, ShowInativos = false }).ToList().ToJson();
                }
            }
        }

        /// <summary>
        /// The raw setting text is passed through unparsed.
        /// </summary>
        public string RegrasOrigensTratamentoEmMassa { get { return ConfigurationManager.AppSettings["RegrasOrigemTratarMassa"]; } }
        public List<Contexto.Comum.Entidades.Perfil> Permissoes { get; set; }
        public List<int> LinhasUsuario { get; set; }
    }
}
