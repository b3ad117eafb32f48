/*
 * Write-side contract for the route editor's data layer. Every operation returns a
 * RespostaComando, so callers read the outcome of each write from that one type. Most operations
 * take a matching command object from Dominio.EditorRotas.Comandos, but the two description
 * validators take a RotaSetor instead. Because it extends IDisposable, callers must dispose the
 * implementation.
 */
using Dominio.EditorRotas.Comandos;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura;
using System;

namespace Dominio.EditorRotas.Contratos.Dados
{
   public interface IEditorRotasComandoServicoDados : IDisposable
    {
        RespostaComando SalvarSetorRota(SalvarSetorRotaComando comando);
        RespostaComando CriarRotaCompleta(CriarRotaCompletaComando comando);
        RespostaComando ExcluirSetorRota(ExcluirSetorRotaComando comando);
        RespostaComando AtivarSetorRota(AtivarSetorRotaComando comando);
        RespostaComando SalvarConfiguracoes(SalvarConfiguracoesComando comando);
        RespostaComando RenomearRota(RenomearRotaComando comando);
        RespostaComando DuplicarRota(DuplicarRotaComando comando);
        RespostaComando SalvarEtapa1(SalvarEtapa1Comando comando);
        RespostaComando SalvarInconformidades(SalvarInconformidadeComando comando);
        RespostaComando ClonarRota(ClonarRotaComando comando);
        RespostaComando AvancarEtapa(AvancarEtapaComando comando);
        RespostaComando SalvarPacmans(SalvarPacmansRotaComando comando);
        RespostaComando SalvarSetorRotaHorario(SalvarSetorRotaHorarioComando comando);
        RespostaComando ValidarDescricaoRota(RotaSetor rota);
        RespostaComando SalvarAgendaRota(SalvarAgendaRotaComando comando);
        RespostaComando AlterarRotaMobile(AlterarMobileRotaComando comando);
        RespostaComando ValidarDescricaoSetor(RotaSetor rotaSetor);
    }
}
