/*
 * Data-layer write contract: it takes the command objects directly and answers with the
 * infrastructure RespostaComando rather than RespostaComandoGL.
 */
using InfraEstrutura;
using InfraEstrutura.Geral;
using System;

namespace Dominio.ListaExclusao.Contratos.Dados
{
    public interface IListaExclusaoComandoServicoDados : IDisposable
    {
        RespostaComando ExcluirItem(Especificacao.Comandos.ExcluirItemListaExclusaoComando comando);

        RespostaComando SalvarListaExclusao(Especificacao.Comandos.SalvarListaExclusaoComando comando);
    }
}
