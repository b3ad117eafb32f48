/*
 * Maps Forma onto the FORMAS table in the Firebird schema. It sets a generated key, limits on Cor
 * and Apagado, explicit column names, and an optional reference from one Forma to another. The
 * self-reference has no inverse collection, so the forms that point to a given Forma can only be
 * found by querying on CodigoFormaOrigem.
 */
using Contexto.CadastroFormas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Mapping
{
    public class FormaMap : EntityTypeConfiguration<Forma>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public FormaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            this.Property(t => t.Cor).HasMaxLength(64);
            // Apagado is stored as a non-null fixed single character; EF validation on save
            // rejects null or any value longer than one character, so "X" passes while "XY" fails.
            this.Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("FORMAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.Tipo).HasColumnName("TIPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");

            this.Property(t => t.CentroLatitude).HasColumnName("CENTRO_LATITUDE");
            this.Property(t => t.CentroLongitude).HasColumnName("CENTRO_LONGITUDE");
            this.Property(t => t.Raio).HasColumnName("RAIO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.ReferenciaLatitude).HasColumnName("REF_LATITUDE");
            this.Property(t => t.ReferenciaLongitude).HasColumnName("REF_LONGITUDE");
            // A null CodigoFormaOrigem leaves FormaOrigem empty; several forms may share the same
            // origin.
            this.Property(t => t.CodigoFormaOrigem).HasColumnName("CODIGO_FORMA_ORIGEM");
            this.Property(t => t.StatusForma).HasColumnName("STATUS_FORMA");
            this.Property(t => t.DataFinalizacao).HasColumnName("DATA_FINALIZACAO");

            // Relationships
            this.HasOptional(f => f.FormaOrigem)
                .WithMany()
                .HasForeignKey(m => m.CodigoFormaOrigem);
        }
    }
}
