/*
 * Maps IntegrantesGrupo rows of CHATWEB_GRUPO_INTEGRANTES and ties each member to its group, so a
 * loaded group can reach its members through Grupo.Motoristas.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.ChatWeb.Entidades;

namespace Contexto.ChatWeb.Mapping
{
    public class IntegrantesGrupoMap : EntityTypeConfiguration<IntegrantesGrupo>
    {
        public IntegrantesGrupoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("CHATWEB_GRUPO_INTEGRANTES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            Property(t => t.Matricula).HasColumnName("MATRICULA");
            // The property Nome reads and writes the NOME_MOTORISTA column, not a column named
            // NOME.
            Property(t => t.Nome).HasColumnName("NOME_MOTORISTA");

            // Required many-to-one link: CodigoGrupo is the foreign key, every member needs a
            // group, and the group's Motoristas collection holds its members.
            HasRequired(t => t.Grupo).WithMany(t => t.Motoristas).HasForeignKey(d => d.CodigoGrupo);
        }
    }
}
