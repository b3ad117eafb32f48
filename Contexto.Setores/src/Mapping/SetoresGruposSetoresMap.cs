/*
 * Maps SetorGrupoSetor onto SETORES_GRUPOS_SETORES in the Firebird schema, with Codigo as a key
 * that the database generates.
 */
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class SetoresGruposSetoresMap : EntityTypeConfiguration<SetorGrupoSetor>
    {
        public SetoresGruposSetoresMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("SETORES_GRUPOS_SETORES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // This map declares no relationship for CodigoGrupo or CodigoSetorOperacao, so they
            // stay plain columns and no navigation loads through them.
            Property(t => t.CodigoGrupo).HasColumnName("CODIGOGRUPO");
            Property(t => t.CodigoSetorOperacao).HasColumnName("CODIGOSETOROPERACAO");
        }
    }
}
