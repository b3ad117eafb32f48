using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    /// <summary>
    /// No relationship is configured here, so CodigoGrupo and CodigoSetorOperacao are plain
    /// integers that EF neither checks against other tables nor loads.
    /// </summary>
    public class SetoresGruposSetoresMap : EntityTypeConfiguration<SetorGrupoSetor>
    {
        public SetoresGruposSetoresMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("SETORES_GRUPOS_SETORES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoGrupo).HasColumnName("CODIGOGRUPO");
            Property(t => t.CodigoSetorOperacao).HasColumnName("CODIGOSETOROPERACAO");
        }
    }
}
