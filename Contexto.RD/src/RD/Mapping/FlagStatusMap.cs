/*
 * Maps FlagStatus, which links a status code to a flag code, to table FLAGS_STATUS under schema
 * "Firebird", with a required one-character Apagado column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    public class FlagStatusMap : EntityTypeConfiguration<FlagStatus>
    {
        public FlagStatusMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("FLAGS_STATUS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoStatus).HasColumnName("CODIGO_STATUS");
            this.Property(t => t.CodigoFlag).HasColumnName("CODIGO_FLAG");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");

            // The identity option comes after the column mappings; EF merges every call on the
            // same property before building the model, so this order does not change the result.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        }
    }
}
