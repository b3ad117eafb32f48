/*
 * Entity Framework configuration that maps the SetorGrupoSetor entity to the
 * SETORES_GRUPOS_SETORES table in the schema named Firebird, keyed on Codigo, with each property
 * bound to an explicit upper-case column name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorGrupoSetorMap : EntityTypeConfiguration<SetorGrupoSetor>
    {
        public SetorGrupoSetorMap()
        {
            HasKey(t => t.Codigo);

            // Identity makes EF let the database fill Codigo on insert and read it back
            // afterwards.
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("SETORES_GRUPOS_SETORES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoGrupo).HasColumnName("CODIGOGRUPO");
            Property(t => t.CodigoSetorOperacao).HasColumnName("CODIGOSETOROPERACAO");
        }
    }
}
