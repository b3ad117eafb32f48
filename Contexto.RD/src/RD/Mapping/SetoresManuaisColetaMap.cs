using Contexto.RD.Entidades;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps SetorManualColeta to SETORES_MANUAIS_COLETA, with an identity key and a required link
    /// to its manual sector.
    /// </summary>
    public class SetoresManuaisColetaMap : EntityTypeConfiguration<SetorManualColeta>
    {
        public SetoresManuaisColetaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("SETORES_MANUAIS_COLETA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The property name CodigoSetorManual does not match the column
            // CODIGO_SETORES_MANUAIS; this same property is the foreign key in the relationship
            // below.
            this.Property(t => t.CodigoSetorManual).HasColumnName("CODIGO_SETORES_MANUAIS");
            this.Property(t => t.DataHoraInicio).HasColumnName("DATAHORA_INICIO");
            this.Property(t => t.DataHoraFim).HasColumnName("DATAHORA_FIM");
            this.Property(t => t.Processado).HasColumnName("PROCESSADO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");

            // Relationships
            this.HasRequired(t => t.SetorManual)
                .WithMany(t => t.Coletas)
                .HasForeignKey(t => t.CodigoSetorManual);

        }
    }
}
