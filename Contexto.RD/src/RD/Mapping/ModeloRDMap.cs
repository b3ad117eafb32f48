using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps the RD templates to MODELOS_RD.
    /// </summary>
    public class ModeloRDMap : EntityTypeConfiguration<ModeloRD>
    {
        public ModeloRDMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Descricao is required and capped at 250 characters. Entity Framework validation
            // rejects null or longer text on SaveChanges.
            this.Property(t => t.Descricao)
                .IsRequired()
                .HasMaxLength(250);

            // Table & Column Mappings
            this.ToTable("MODELOS_RD", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.CodigoMacro).HasColumnName("CODIGO_MACRO");
            this.Property(t => t.DataHora).HasColumnName("DATAHORA");
        }
    }
}
