/*
 * Maps OcorrenciaNavegadorFoto onto OCORRENCIAS_NAVEGADOR_FOTO in the "Firebird" schema and ties
 * each photo row to its parent OcorrenciaNavegador.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class OcorrenciaNavegadorFotoMap : EntityTypeConfiguration<OcorrenciaNavegadorFoto>
    {
        public OcorrenciaNavegadorFotoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);


            // Table & Column Mappings
            this.ToTable("OCORRENCIAS_NAVEGADOR_FOTO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The property is called CodigoOcorrencia, but the column is
            // CODIGO_OCORRENCIA_NAVEGADOR.
            this.Property(t => t.CodigoOcorrencia).HasColumnName("CODIGO_OCORRENCIA_NAVEGADOR");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");

            // Relationships
            this.HasRequired(t => t.OcorrenciaNavegador)
                .WithMany(t => t.OcorrenciaNavegadorFoto)
                .HasForeignKey(d => d.CodigoOcorrencia);
        }
    }
}
