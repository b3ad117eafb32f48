using System.ComponentModel.DataAnnotations.Schema;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;

namespace Contexto.DemandaTarefa.Mapping.TabelasVerticais
{
    /// <summary>
    /// Entity Framework fluent configuration for VinculacaoRegistro on table VINCULACOES_REGISTROS
    /// in schema Firebird. Codigo is a database-generated identity key, and Apagado is required
    /// with at most one character. A required relationship ties each row to one
    /// VinculacaoAgrupamento through CodigoVinculacaoAgrupamento and fills that agrupamento's
    /// VinculacaoRegistro collection.
    /// </summary>
    internal class VinculacaoRegistroMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<VinculacaoRegistro>
    {
        public VinculacaoRegistroMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            
          
            // Table & Column Mappings
            this.ToTable("VINCULACOES_REGISTROS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.CodigoGrupoFilho).HasColumnName("CODIGO_GRUPO_FILHO");
            this.Property(t => t.CodigoGrupoPai).HasColumnName("CODIGO_GRUPO_PAI");
            // CODIGO_VINCULACAO_AGRUPAMENTO also serves as the foreign key of the required
            // relationship set up below, so each row must point to an existing
            // VinculacaoAgrupamento.
            this.Property(t => t.CodigoVinculacaoAgrupamento).HasColumnName("CODIGO_VINCULACAO_AGRUPAMENTO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoRegistroPai).HasColumnName("CODIGO_REGISTRO_PAI");
            this.Property(t => t.CodigoRegistroFisico).HasColumnName("CODIGO_REGISTRO_FISICO");
            this.Property(t => t.DataDesvinculacao).HasColumnName("DATA_DESVINCULACAO");

            // Apagado is required with a maximum of one character, but not fixed length, so a null
            // or two-character value fails validation on save.
            this.Property(t => t.Apagado)
                .IsRequired()
                .HasMaxLength(1);

            // Relationships
            this.HasRequired(t => t.VinculacaoAgrupamento)
                .WithMany(t => t.VinculacaoRegistro)
                .HasForeignKey(d => d.CodigoVinculacaoAgrupamento);
        }
    }
}
