/*
 * Maps MacroSetor onto the MACROSETORES table in the "Firebird" schema. Besides naming the
 * columns, it limits the lengths of the string properties and marks two single-character flag
 * columns as required. EF checks these limits and required flags when SaveChanges validates
 * entities, before any SQL is sent.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class MacroSetorMap : EntityTypeConfiguration<MacroSetor>
    {
        public MacroSetorMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // EF validation rejects a Descricao longer than 250 characters, an Apelido longer than
            // 10 and a Garagem longer than 64.
            this.Property(t => t.Descricao)
                .HasMaxLength(250);

            this.Property(t => t.Apelido)
                .HasMaxLength(10);

            this.Property(t => t.Garagem)
                .HasMaxLength(64);

            // Apagado and Minerado are fixed-length, one-character and required. A null value
            // fails validation on SaveChanges, and so does a value of two or more characters, for
            // example "AB".
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Minerado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("MACROSETORES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Apelido).HasColumnName("APELIDO");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Garagem).HasColumnName("GARAGEM");
            this.Property(t => t.Minerado).HasColumnName("MINERADO");
        }
    }
}
