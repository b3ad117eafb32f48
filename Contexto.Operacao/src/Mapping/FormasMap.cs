/*
 * Maps Forma onto the FORMAS table under the Firebird schema. It sets a generated key, length
 * limits on Cor and Apagado, and an optional self-reference from a shape to the shape it came
 * from. The Coordenadas collection is wired from the coordinate side in FormasCoordenadasMap, not
 * here.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class FormasMap : EntityTypeConfiguration<Forma>
    {
        public FormasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Cor is capped at 64 characters, and with EF validation on, longer values are
            // rejected on save.
            this.Property(t => t.Cor).HasMaxLength(64);
            // Apagado is required and fixed at one character, so it must be set before a new Forma
            // is saved.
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
            // CODIGOEMPRESA has no underscore, while the columns after it do. Each string must
            // match the table exactly as written.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.ReferenciaLatitude).HasColumnName("REF_LATITUDE");
            this.Property(t => t.ReferenciaLongitude).HasColumnName("REF_LONGITUDE");
            this.Property(t => t.CodigoFormaOrigem).HasColumnName("CODIGO_FORMA_ORIGEM");
            this.Property(t => t.StatusForma).HasColumnName("STATUS_FORMA");
            this.Property(t => t.DataFinalizacao).HasColumnName("DATA_FINALIZACAO");

            // Relationships
            this.HasOptional(t => t.FormaOrigem).WithMany().HasForeignKey(f => f.CodigoFormaOrigem);
        }
    }
}
