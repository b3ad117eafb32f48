/*
 * Adds entity mappings to a DbModelBuilder for one context type.
 */
using System.Data.Entity;

namespace InfraEstrutura.Geral.Dominio.Contexto
{
    public interface IContextoDominioMap<TContexto> where TContexto : class
    {
        void Configurar(DbModelBuilder modelBuilder);
    }
}
