/*
 * Saves an RD model and its apontamentos from a ModeloRDEdicao. ExecutarComando first rejects a
 * duplicate through ValidaModelo. It then flattens the edited functions and their children into
 * one list and calls EditarModelo when CodigoModelo is positive, or SalvarModelo otherwise. Any
 * exception is logged and turned into a failure response instead of propagating.
 */
using Contexto.RD.DB;
using Contexto.RD.Entidades;
using Dominio.EditorRD.ObjetoValor;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;


namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    [ActiveClassUnityCommandHandler]
    public class SalvarModeloRDManipulacaoComando :
        ManipuladorComandoGenerico<SalvarModeloRDComando, ContextoRD>
    {
        public SalvarModeloRDManipulacaoComando(IContextoComandoDominio<ContextoRD> contexto) : base(contexto,
            RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarModeloRDComando comando)
        {
            try
            {
                var apontamentos = new List<ModeloRDApontamento>();
                var modeloRDEdicao = comando.ModeloRDEdicao;

                // True means another model with the same Descricao, operation and macro already
                // exists, so nothing is written.
                if (ValidaModelo(modeloRDEdicao))
                    return new RespostaComandoGenerico<string>
                    {
                        IsSucesso = false,
                        Mensagem = "Já existe um modelo criado com o mesmo nome para esta macro!"
                    };

                // Each function becomes a top-level apontamento, followed by its children, which
                // point back to it through ApontamentoPai. For example, two functions where the
                // first has three children give five items in the order P1, C1, C2, C3, P2. A null
                // Funcoes or ListaAptosFilhos adds nothing.
                modeloRDEdicao.Funcoes?.ToList().ForEach(apto =>
                {
                    var apontamento = new ModeloRDApontamento
                    {
                        Posicao = apto.Posicao,
                    };

                    apontamentos.Add(apontamento);

                    if (apto.ListaAptosFilhos != null)
                    {
                        var aptosFilhos = apto.ListaAptosFilhos.Select(aptoFilho => new ModeloRDApontamento
                        {
                            Posicao = aptoFilho.Posicao,
                            ApontamentoPai = apontamento,
                            PosicaoValorValido = aptoFilho.PosicaoValorValidoSelecionado,
                        });

                        apontamentos.AddRange(aptosFilhos.ToList());
                    }
                });

                if (modeloRDEdicao.CodigoModelo > 0)
                    EditarModelo(modeloRDEdicao, apontamentos);
                else
                    SalvarModelo(modeloRDEdicao, apontamentos);

                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = true,
                    Resposta = "Sucesso!"
                };
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);

                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = "Ocorreu algum erro ao salvar o modelo.",
                    Resposta = "Erro ao salvar o modelo! Consulte o elmah."
                };
            }
        }

        /// <summary>
        /// Reached only when CodigoModelo is zero or less, and that value is copied into Codigo.
        /// The apontamentos are attached through the Apontamentos collection and saved with the
        /// model in one SaveChanges.
        /// </summary>
        private void SalvarModelo(ModeloRDEdicao modeloRDEdicao, List<ModeloRDApontamento> apontamentos)
        {
            var model = new ModeloRD
            {
                Codigo = modeloRDEdicao.CodigoModelo,
                CodigoMacro = modeloRDEdicao.CodigoMacro,
                CodigoOperacao = modeloRDEdicao.CodigoOperacao,
                Descricao = modeloRDEdicao.Descricao,
                Apontamentos = apontamentos,
                DataHora = DateTime.Now
            };

            Repositorio.Adicionar(model);

            Repositorio.SaveChanges();
        }

        /// <summary>
        /// Updates the header fields, then replaces the apontamentos in full. Every stored
        /// apontamento of the model is removed and each new one is added pointing at the loaded
        /// ModeloRD, so positions dropped in the editor are gone.
        /// </summary>
        public void EditarModelo(ModeloRDEdicao modeloRDEdicao, List<ModeloRDApontamento> apontamentos)
        {
            var modelo = Repositorio.CarregarPorCodigo<ModeloRD>(modeloRDEdicao.CodigoModelo);
            modelo.CodigoMacro = modeloRDEdicao.CodigoMacro;
            modelo.CodigoOperacao = modeloRDEdicao.CodigoOperacao;
            modelo.Descricao = modeloRDEdicao.Descricao;
            modelo.DataHora = DateTime.Now;

            Repositorio.Atualizar(modelo);

            var apontamentosRemovendo = Repositorio
                .CarregarTodos<ModeloRDApontamento>()
                .AsQueryable()
                .Where(x => x.CodigoModeloRD == modeloRDEdicao.CodigoModelo)
                .ToList();

            apontamentosRemovendo.ForEach(x => Repositorio.Remover(x));

            apontamentos.ForEach(x =>
            {
                x.ModeloRD = modelo;
                Repositorio.Adicionar(x);
            });
        }

        /// <summary>
        /// Returns true when a clash exists, matching on Descricao, CodigoOperacao and CodigoMacro.
        /// When editing, the model's own code is removed from the matches, so a model can keep its
        /// own name. For example, editing model 7 named X while models 7 and 9 match leaves [9], so
        /// the result is true; if only 7 matches, the list is empty and the result is false.
        /// </summary>
        private bool ValidaModelo(ModeloRDEdicao modeloRDEdicao)
        {
            var aptos = Repositorio
                .CarregarTodos<ModeloRD>()
                .AsQueryable();

            var listCod = aptos
                .Where(m => m.Descricao.Equals(modeloRDEdicao.Descricao) && m.CodigoOperacao == modeloRDEdicao.CodigoOperacao && m.CodigoMacro == modeloRDEdicao.CodigoMacro)
                .Select(m => m.Codigo)
                .ToList();

            if (modeloRDEdicao.CodigoModelo > 0)
                listCod = listCod?.Where(x => x != modeloRDEdicao.CodigoModelo).ToList();

            return (listCod != null && listCod.Any());
        }
    }
}
