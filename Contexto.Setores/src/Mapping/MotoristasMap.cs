/*
 * Maps Motoristas to the MOTORISTAS table in the Firebird schema, keyed on Codigo. Each property
 * is stored in the upper-case column of the same name.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class MotoristasMap : EntityTypeConfiguration<Motoristas>
    {
        public MotoristasMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("MOTORISTAS", "Firebird");
            
           Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Nome).HasColumnName("NOME");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            // Matricula is mapped by name only, with no length or uniqueness rule set here.
            Property(t => t.Matricula).HasColumnName("MATRICULA");
        }
    }
}
