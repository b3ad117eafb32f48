using System;
using System.Reflection;
using System.ComponentModel;
using System.Linq;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    /// <summary>
    /// Detalhamento das alterações da demanda/tarefa
    /// </summary>
    public class DemandaTarefaLogAlteracoesDetalhes : Contexto.DemandaTarefa.Entidades.DemandaTarefaLogAlteracoes
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        public DemandaTarefaLogAlteracoesDetalhes()
        {
        }
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="original">Objeto original do banco para ser detalhado</param>
        public DemandaTarefaLogAlteracoesDetalhes(Contexto.DemandaTarefa.Entidades.DemandaTarefaLogAlteracoes original)
        {
            // Here original and original.Campo must not be null. MontarCampoReflection calls
            // Campo.Contains, so a null Campo would throw.
            Campo = original.Campo;
            Codigo = original.Codigo;
            CodigoDemandaTarefaLog = original.CodigoDemandaTarefaLog;
            DemandaTarefaLog = original.DemandaTarefaLog;
            ValorAnterior = original.ValorAnterior;
            ValorAtual = original.ValorAtual;
            // This must run after every field has been copied, because it reads Campo and may
            // overwrite it.
            MontarCampoReflection();
        }
        /// <summary>
        /// Campo do sistema relacionado à alteração
        /// </summary>
        public string CampoReflection { get; set; }
        /// <summary>
        /// Campo do codigo
        /// </summary>
        public string CampoConteudo { get; set; }
        /// <summary>
        /// Valor anterior traduzido para amistosamente o usuário poder compreender
        /// </summary>
        public string ValorAnteriorTraduzido { get; set; }
        /// <summary>
        /// Valor atual traduzido para amistosamente o usuário poder compreender
        /// </summary>
        public string ValorAtualTraduzido { get; set; }
        /// <summary>
        /// Origem do Campo (a class que possui)
        /// </summary>
        public string OrigemConteudo { get; set; }
        /// <summary>
        /// Monta o campor reflection do log
        /// </summary>
        public void MontarCampoReflection()
        {
            // Campo takes two forms. One is indexed, as "Classe[n].Propriedade", for example
            // "Apontamento[2].Observacao". The other is a plain property name, for example
            // "Endereco".
            int? posicaoArray = null;
            string classe = string.Empty;
            string campoInterno = string.Empty;
            string campoAntigo = string.Empty;

            // For the example, these three calls give "Apontamento", "Observacao" and 2. A plain
            // name gives an empty string, an empty string and null.
            classe = VerificarClasse(Campo);
            campoInterno = VerificarCampoInterno(Campo);
            posicaoArray = VerificarPosicaoArray(Campo);

            //Verificação específica para não deixar o campo da matricula com id
            if (Campo.Contains("Matricula"))
            {
                Campo = "Colaborador";
                posicaoArray = null;
                campoAntigo = CarregarCamposSemPosicao(Campo);
            }
            else
                campoAntigo = posicaoArray != null ? CarregarCamposComPosicao(posicaoArray, classe, campoInterno) : CarregarCamposSemPosicao(Campo);

            // This stays empty when no known type or property matches.
            CampoReflection = campoAntigo;
        }
        /// <summary>
        /// Carrega a posição do array do campo
        /// </summary>
        /// <param name="valor">String com o campo</param>
        private int? VerificarPosicaoArray(string valor)
        {
            int? posicaoArray = null;
            // The index is read only when Campo holds both "." and "[". The digits between the
            // first "[" and the next "]" must parse as an int, or int.Parse throws. The valor
            // argument is not used for the result.
            if (Campo.Contains(".") && Campo.Contains("["))
            {
                valor = Campo.Split('[')[0];
                string stringPosicao = Campo.Substring((Campo.IndexOf('[') + 1));
                stringPosicao = stringPosicao.Substring(0, stringPosicao.IndexOf(']'));
                posicaoArray = int.Parse(stringPosicao);
            }
            return posicaoArray;
        }
        /// <summary>
        /// Busca a classe interna do campo
        /// </summary>
        /// <param name="valor">Campo para ser analisado</param>
        private string VerificarCampoInterno(string valor)
        {
            // For "Apontamento[2].Observacao" this takes the text after the first dot, which is
            // "Observacao". Any further dots are cut off.
            if (Campo.Contains(".") && Campo.Contains("["))
                valor = Campo.Split('.')[1];
            else
                valor = string.Empty;
            return valor;
        }
        /// <summary>
        /// Carrega a reflection do campo passado
        /// </summary>
        /// <param name="posicaoArray">posicao do array</param>
        private string CarregarCamposComPosicao(int? posicaoArray, string classe, string campoInterno)
        {
            // If no label is found, the raw property name is used. Example result: "Observacao do
            // registro 2".
            string classeDescricao = classe;

            string retorno = string.Empty;
            Type tipoRegistro = null;
            PropertyInfo propriedade = null;

            // "RegistroFotografico" maps to GridTarefa and "Apontamento" maps to GridDemanda. Any
            // other class name goes to Type.GetType, which returns null when the name cannot be
            // resolved. In that case OrigemConteudo and CampoConteudo are left unset.
            tipoRegistro = VerificarTipoRegistro(classe);
            if (tipoRegistro != null)
            {
                this.CampoConteudo = campoInterno;
                this.OrigemConteudo = tipoRegistro.Name;
                propriedade = tipoRegistro.GetProperty(campoInterno);
                // classeDescricao is worked out here but never used in the returned text.
                if (tipoRegistro.IsDefined(typeof(DescriptionAttribute)))
                    classeDescricao = (tipoRegistro.GetCustomAttribute(typeof(DescriptionAttribute)) as DescriptionAttribute).Description;

            }

            if (propriedade != null)
            {
                // A DescriptionAttribute takes priority over an AttrColumnGrid title.
                if (propriedade.IsDefined(typeof(DescriptionAttribute)))
                    campoInterno = (propriedade.GetCustomAttribute(typeof(DescriptionAttribute)) as DescriptionAttribute).Description;
                else if (propriedade.IsDefined(typeof(Aplicacao.Geral.Componente.Estrutura.AttrColumnGrid)))
                    campoInterno = (propriedade.GetCustomAttribute(typeof(Aplicacao.Geral.Componente.Estrutura.AttrColumnGrid)) as Aplicacao.Geral.Componente.Estrutura.AttrColumnGrid).Titulo;
            }

            retorno = string.Format("{0} do registro {1}", campoInterno, posicaoArray);

            return retorno;
        }
        /// <summary>
        /// Carrega a reflection do campo passado
        /// </summary>
        private string CarregarCamposSemPosicao(string campo)
        {
            // This reads Campo rather than its campo argument. Because of that, the "Colaborador"
            // rename in MontarCampoReflection must already be in place.
            this.CampoConteudo = Campo;
            string retorno = string.Empty;
            Type tipoRegistro = null;
            PropertyInfo propriedade = null;


            // Only names in the fixed lists resolve to GridTarefa or GridDemanda. Any other name
            // gives an empty string.
            tipoRegistro = VerificarCampoConteudo(CampoConteudo);

            if (tipoRegistro == typeof(Dominio.DemandaTarefa.ObjetoValor.GridTarefa))
                propriedade = typeof(Dominio.DemandaTarefa.ObjetoValor.GridTarefa).GetProperty(Campo);
            else if (tipoRegistro == typeof(Dominio.DemandaTarefa.ObjetoValor.GridDemanda))
                propriedade = typeof(Dominio.DemandaTarefa.ObjetoValor.GridDemanda).GetProperty(Campo);
            else
                propriedade = null;

            if (propriedade != null)
            {
                // Description comes first, then the grid column title. A property with neither
                // attribute gives an empty string.
                if (propriedade.IsDefined(typeof(DescriptionAttribute)))
                    retorno = (propriedade.GetCustomAttribute(typeof(DescriptionAttribute)) as DescriptionAttribute).Description;
                else if (propriedade.IsDefined(typeof(Aplicacao.Geral.Componente.Estrutura.AttrColumnGrid)))
                    retorno = (propriedade.GetCustomAttribute(typeof(Aplicacao.Geral.Componente.Estrutura.AttrColumnGrid)) as Aplicacao.Geral.Componente.Estrutura.AttrColumnGrid).Titulo;       
            }
                

            return retorno;
        }
        /// <summary>
        /// Verifica a classe que o campo pertence
        /// </summary>
        /// <param name="valor">Campo para ser analisado</param>
        private string VerificarClasse(string valor)
        {
            // For "Apontamento[2].Observacao" this returns "Apontamento". When Campo is not
            // indexed it returns an empty string.
            if (Campo.Contains(".") && Campo.Contains("["))
                valor = Campo.Split('[')[0];
            else
                valor = string.Empty;

            return valor;
        }
        /// <summary>
        /// Verifica o tipo do registro que o campo pertence
        /// </summary>
        /// <param name="valor">o tipo que ela representa</param>
        private Type VerificarTipoRegistro(string valor)
        {

            Type tipoRegistro = null;
            // These case labels must match the class prefix in logged field names exactly,
            // including case.
            switch (valor)
            {
                case "RegistroFotografico":
                    tipoRegistro = typeof(Dominio.DemandaTarefa.ObjetoValor.GridTarefa);
                    break;
                case "Apontamento":
                    tipoRegistro = typeof(Dominio.DemandaTarefa.ObjetoValor.GridDemanda);
                    break;
                default:
                    tipoRegistro = Type.GetType(valor);
                    break;
            }

            return tipoRegistro;
        }
        /// <summary>
        /// Verifica o tipo do registro que para campos sem posição
        /// </summary>
        /// <param name="valor">o tipo que ela representa</param>
        private Type VerificarCampoConteudo(string valor)
        {
            Type tipoRegistro = null;
            // A field name added to the change log must be listed here to get a readable label.
            // The switch is case-sensitive.
            switch (valor)
            {                
                case "DataHoraInicio":
                case "DataHoraFim":
                case "CodigoFiscal":
                case "Colaborador":
                case "Observacao":
                case "CodigoMedida":
                case "Medida":
                case "CodigoTipoServico":
                case "CodigoSubTipoServico":
                case "CodigoMacroSetor":
                case "CodigoSetor":
                case "CodigoRegiao":
                case "CodigoBairro":
                case "StatusAgendamento":
                    tipoRegistro = typeof(Dominio.DemandaTarefa.ObjetoValor.GridTarefa);
                    break;
                case "Endereco":
                case "NomeStatus":
                case "TelefoneSolicitante":
                case "DescricaoMedida":
                case "Latitude":
                case "Longitude":
                case "Prioridade":
                    tipoRegistro = typeof(Dominio.DemandaTarefa.ObjetoValor.GridDemanda);
                    break;
                default:
                    tipoRegistro = Type.GetType(valor);
                    break;
            }

            return tipoRegistro;
        }
    }
}
