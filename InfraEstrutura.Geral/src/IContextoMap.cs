/*
 * Adds entity mappings to a DbModelBuilder, with no context type parameter.
 */
using System.Data.Entity;

namespace InfraEstrutura.Geral
{
    public interface IContextoMap
    {
        void Configurar(DbModelBuilder modelBuilder);
    }
}
