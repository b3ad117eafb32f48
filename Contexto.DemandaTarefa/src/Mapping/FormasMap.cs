/*
 * Maps the Forma entity onto the FORMAS table in the Firebird schema with a database-generated
 * key, string length limits and one column name per property. No relationship is configured, so
 * CodigoEmpresa is stored as a plain value with no navigation to a company.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.DemandaTarefa.Mapping
{
    public class FormasMap : EntityTypeConfiguration<Forma>
    {
        public FormasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            this.Property(t => t.Cor)
                .HasMaxLength(64);

            // Apagado is a required, fixed-length, one-character column. Entity Framework
            // validation therefore rejects a null value, and any longer string, before the row is
            // sent to the database.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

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
        }
    }
}
