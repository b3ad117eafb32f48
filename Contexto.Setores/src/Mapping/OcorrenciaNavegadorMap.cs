/*
 * Maps OcorrenciaNavegador onto OCORRENCIAS_NAVEGADOR in the "Firebird" schema. It is the parent
 * side of the photo relationship that OcorrenciaNavegadorFotoMap configures, so photos are reached
 * through this entity's OcorrenciaNavegadorFoto collection.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class OcorrenciaNavegadorMap : EntityTypeConfiguration<OcorrenciaNavegador>
    {
        public OcorrenciaNavegadorMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Matricula and Identificador are limited to 64 characters and Descricao to 250.
            // Longer values fail EF validation on SaveChanges.
            this.Property(t => t.Matricula)
                .HasMaxLength(64);

            this.Property(t => t.Identificador)
                .HasMaxLength(64);

            this.Property(t => t.Descricao)
                .HasMaxLength(250);

            // Table & Column Mappings
            this.ToTable("OCORRENCIAS_NAVEGADOR", "Firebird");
            // The column names mix forms, some without underscores (CODIGOSETOR, CODIGOROTA) and
            // some with them (DATA_OCORRENCIA, CODIGO_VIA_OBSTRUIDA), so each must be copied
            // exactly as written in the table.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Matricula).HasColumnName("MATRICULA");
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            this.Property(t => t.CodigoRota).HasColumnName("CODIGOROTA");
            this.Property(t => t.CodigoTrecho).HasColumnName("CODIGOTRECHO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.DataOcorrencia).HasColumnName("DATA_OCORRENCIA");
            this.Property(t => t.CodigoViaObstruida).HasColumnName("CODIGO_VIA_OBSTRUIDA");
        }
    }
}
