/*
 * Maps MacroSetor onto the MACROSETORES table for Entity Framework. It sets the identity key, text
 * limits, two required one-character flags and explicit column names. It also sets a one-to-many
 * link from each sector to its coordinates.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class MacroSetorMap : EntityTypeConfiguration<MacroSetor>
    {
        public MacroSetorMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.Descricao).HasMaxLength(250);
            Property(t => t.Apelido).HasMaxLength(10);
            Property(t => t.Garagem).HasMaxLength(64);
            // Apagado and Minerado are required single-character flags, so saving either as null
            // fails validation.
            Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);
            Property(t => t.Minerado).IsRequired().IsFixedLength().HasMaxLength(1);

            ToTable("MACROSETORES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.Apelido).HasColumnName("APELIDO");
            Property(t => t.Cor).HasColumnName("COR");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Garagem).HasColumnName("GARAGEM");
            Property(t => t.Minerado).HasColumnName("MINERADO");

            // WithRequired has no back-navigation, so every coordinate must carry the
            // CodigoMacroSetor of an existing sector.
            HasMany(t => t.Coordenadas)
                .WithRequired()
                .HasForeignKey(d => d.CodigoMacroSetor);
        }
    }
}
