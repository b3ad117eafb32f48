/*
 * Session-side contract. It caches UsuarioMembership users and loads them back by a string,
 * remembers the Empresa found for a login and password pair, updates or removes a per-code
 * blocking entry (the update returns an int), and issues a public token for a user. Unlike the
 * service contracts, it is not IDisposable.
 */
using AplicacaoGeral.ObjetoValor.Acesso;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using System;
using System.Collections.Generic;
using Contexto.Comum.Entidades;

namespace Dominio.Autenticador.Contratos.Aplicacao
{
    public interface ISessaoControle
    {
        /// <summary>
        /// Filter values arrive as separate strings plus a list of ItemLista and a timestamp, while
        /// AtualizaFiltroUsuarioVeiculo takes a whole FiltroUsuarioVeiculo object.
        /// </summary>
        void AtualizaFiltroUsuario(string Terminais, string Linhas, string LinhasOrigens, string Veiculos, List<ItemLista> Tabelas, string TiposAlarmes, string StatusFcv, string StatusAlarme, DateTime dataHora, string motoristas, string operacoes, string estadosFCVAtiva, string estadosFCVInativa, string estadosFCVFinalizada, string ordenar);

        void AtualizaFiltroUsuarioVeiculo(FiltroUsuarioVeiculo filtroUsuario);

        void AdicionarUsuarioCache(UsuarioMembership usuario);

        UsuarioMembership CarregarUsuarioCache(string usuario);

        void RemoverUsuarioCache(UsuarioMembership usuario);

        void AdicionaLoginEmpresa(string login, string senha, Empresa empresa);

        Empresa BuscaCodigoEmpresaOnLogin(string login, string senha);
        int AtualizarUsuariosBloqueio(int codigo);
        void RemoverUsuariosBloqueio(int codigo);

        string GerarTokenPublico(UsuarioMembership user);
    }
}
