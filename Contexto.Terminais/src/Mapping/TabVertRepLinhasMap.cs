/*
 * Maps TabVerRepLinhas to table TAB_VERT_REP_LINHAS in schema Firebird. No relationships are
 * configured, so CodigoGrupo and CodigoLinha are plain columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Terminais.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Terminais.Mapping
{
    internal class TabVertRepLinhasMap : EntityTypeConfiguration<TabVerRepLinhas>
    {
        public TabVertRepLinhasMap()
        {
            this.HasKey(t => t.Codigo);

            // Identity means the database assigns CODIGO on insert and Entity Framework reads it
            // back, so a value set before saving is not written.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("TAB_VERT_REP_LINHAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");

        }
    }
}
