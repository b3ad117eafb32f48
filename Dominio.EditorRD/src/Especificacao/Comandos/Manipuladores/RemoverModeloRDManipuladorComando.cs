/*
 * Deletes an RD model. It removes every ModeloRDApontamento whose CodigoModeloRD matches the
 * command, then the ModeloRD itself, and commits both with a single SaveChanges. The base handler
 * is set up with transaction option Sim at Serializable isolation.
 */
using Contexto.RD.DB;
using Contexto.RD.Entidades;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Linq;
using System.Transactions;

namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    [ActiveClassUnityCommandHandler]
    public class RemoverModeloRDManipuladorComando : 
        ManipuladorComandoGenerico<RemoverModeloRDComando, ContextoRD>
    {
        public RemoverModeloRDManipuladorComando(IContextoComandoDominio<ContextoRD> contexto) : base(contexto, 
            RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(RemoverModeloRDComando comando)
        {
            var aptos = Repositorio
                .CarregarTodos<ModeloRDApontamento>()
                .AsQueryable()
                .Where(x => x.CodigoModeloRD == comando.CodigoModelo)
                .ToList();

            // Child apontamentos are removed before the parent, so no apontamento still refers to
            // a removed model when the changes are saved. A model with no apontamentos just gives
            // an empty list here.
            aptos.ForEach(x => Repositorio.Remover(x));

            var model = Repositorio.CarregarPorCodigo<ModeloRD>(comando.CodigoModelo);
            Repositorio.Remover(model);

            Repositorio.SaveChanges();

            return new RespostaComandoGenerico<string>
            {
                IsSucesso = true,
                Mensagem = "Modelo removido com sucesso!"
            };
        }
    }
}
