/*
 * Implements the route-editor command contract as a pass-through wrapper. Each command method
 * hands its argument to the wrapped IEditorRotasComandoServicoDados and returns that service's
 * RespostaComando unchanged. There is no exception handling, so failures from the inner service
 * reach the caller directly. The ICache given to the constructor is only stored, then released in
 * Dispose, and no command reads or writes it.
 */
using InfraEstrutura;
using InfraEstrutura.Contratos.Eventos;
using InfraEstrutura.Extensions.IEnumerable;
using InfraEstrutura.Geral;
using Dominio.EditorRotas.Comandos;
using Dominio.EditorRotas.Contratos.Dados;
using Contexto.EditorRotas.Entidades;
using Dominio.EditorRotas.ObjetoValor;

namespace Dominio.EditorRotas.Servicos.Dados {
    public class EditorRotasComandoServicoDadosEventos : IEditorRotasComandoServicoDados {
        /// <summary>
        /// Inner implementation that does all the work; if it is null, every method here, Dispose
        /// included, throws NullReferenceException.
        /// </summary>
        private IEditorRotasComandoServicoDados _servico;
        private ICache _cache;
         
        public EditorRotasComandoServicoDadosEventos(IEditorRotasComandoServicoDados servico, ICache cache) {
            _servico = servico;
            _cache = cache;
        }
        /// <summary>
        /// Disposes the inner service first, then clears the cache reference without disposing the
        /// cache. Calling Dispose twice disposes the inner service twice.
        /// </summary>
        public void Dispose() {
            _servico.Dispose();
            if(_cache != null) _cache = null;
        }

        public RespostaComando SalvarSetorRota(SalvarSetorRotaComando comando) {
            return _servico.SalvarSetorRota(comando);
        }

        public RespostaComando CriarRotaCompleta(CriarRotaCompletaComando comando) {
            return _servico.CriarRotaCompleta(comando);
        }

        public RespostaComando ExcluirSetorRota(ExcluirSetorRotaComando comando) {
            return _servico.ExcluirSetorRota(comando);
        }

        public RespostaComando AtivarSetorRota(AtivarSetorRotaComando comando) {
            return _servico.AtivarSetorRota(comando);
        }

        public RespostaComando SalvarConfiguracoes(SalvarConfiguracoesComando comando) {
            return _servico.SalvarConfiguracoes(comando);
        }

        public RespostaComando RenomearRota(RenomearRotaComando comando) {
            return _servico.RenomearRota(comando);
        }

        public RespostaComando DuplicarRota(DuplicarRotaComando comando) {
            return _servico.DuplicarRota(comando);
        }

        public RespostaComando SalvarEtapa1(SalvarEtapa1Comando comando) {
            return _servico.SalvarEtapa1(comando);
        }

        public RespostaComando SalvarInconformidades(SalvarInconformidadeComando comando) {
            return _servico.SalvarInconformidades(comando);
        }

        public RespostaComando ClonarRota(ClonarRotaComando comando) {
            return _servico.ClonarRota(comando);
        }

        public RespostaComando AvancarEtapa(AvancarEtapaComando comando) {
            return _servico.AvancarEtapa(comando);
        }

        public RespostaComando SalvarPacmans(SalvarPacmansRotaComando comando) {
            return _servico.SalvarPacmans(comando);
        }

        public RespostaComando SalvarSetorRotaHorario(SalvarSetorRotaHorarioComando comando) {
            return _servico.SalvarSetorRotaHorario(comando);

        }

        /// <summary>
        /// Validation is forwarded like the commands, so the RespostaComando the inner service
        /// builds for this RotaSetor is exactly what callers receive; ValidarDescricaoSetor below
        /// works the same way.
        /// </summary>
        public RespostaComando ValidarDescricaoRota(RotaSetor rota) {
            return _servico.ValidarDescricaoRota(rota);

        }
        public RespostaComando SalvarAgendaRota(SalvarAgendaRotaComando comando) {
            return _servico.SalvarAgendaRota(comando);

        }
        public RespostaComando AlterarRotaMobile(AlterarMobileRotaComando comando)
        {
            return _servico.AlterarRotaMobile(comando);

        }

        public RespostaComando ValidarDescricaoSetor(RotaSetor rotaSetor)
        {
            return _servico.ValidarDescricaoSetor(rotaSetor);
        }
    }
}
