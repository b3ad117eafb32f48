/*
 * Registers an action name for a type against an untyped configuration object.
 */
using System;

namespace InfraEstrutura.Geral.Bootstrapper
{
    public interface IGerenciadorServicosAcoes
    {
        void Registrar(Type tipo, string acao, object HttpConfiguration);
    }
}
