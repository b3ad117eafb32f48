using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps Forma to FORMAS. A forma may refer to another forma through CodigoFormaOrigem.
    /// </summary>
    public class FormaMap : EntityTypeConfiguration<Forma>
    {
        public FormaMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // EF validation rejects a Cor longer than 64 characters on save.
            this.Property(t => t.Cor).HasMaxLength(64);
            // Apagado must be present and exactly one character wide.
            this.Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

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
            this.Property(t => t.CodigoFormaOrigem).HasColumnName("CODIGO_FORMA_ORIGEM");
            this.Property(t => t.StatusForma).HasColumnName("STATUS_FORMA");
            this.Property(t => t.DataFinalizacao).HasColumnName("DATA_FINALIZACAO");

            // This is a self-reference with no inverse collection. A forma knows its origin, but
            // the origin keeps no list of the formas pointing at it. A null CodigoFormaOrigem
            // means there is no origin.
            this.HasOptional(f => f.FormaOrigem)
                .WithMany()
                .HasForeignKey(m => m.CodigoFormaOrigem);
        }
    }
}
