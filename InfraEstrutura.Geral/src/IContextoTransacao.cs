/*
 * Transaction handle returned by BeginTransaction, whose only members are Commit and Dispose.
 */
using System;
using System.Data.Common;
using System.Data.Entity;

namespace InfraEstrutura.Geral
{
    public interface IContextoTransacao : IDisposable
    {
        void Commit();
    }
}
