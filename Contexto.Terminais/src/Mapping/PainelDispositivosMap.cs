/*
 * Maps PainelDispositivos as an entity of its own over PAINEL_DISPOSITIVOS, keyed by CODIGO, with
 * two required links: one to a painel through CodigoPainel and one to a dispositivo through
 * CodigoDispositivo.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.Mapping
{
    public class PainelDispositivosMap : EntityTypeConfiguration<PainelDispositivos>
    {
        public PainelDispositivosMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("PAINEL_DISPOSITIVOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoPainel).HasColumnName("CODIGO_PAINEL");
            Property(t => t.CodigoDispositivo).HasColumnName("CODIGO_DISPOSITIVO");

            // Relationships
            HasRequired(t => t.Painel)
                .WithMany(t => t.PainelDispositivos)
                .HasForeignKey(d => d.CodigoPainel);
            // The same required rule applies to CodigoDispositivo, and the dispositivo's
            // PainelDispositivos collection gathers these rows.
            HasRequired(t => t.Dispositivo)
                .WithMany(t => t.PainelDispositivos)
                .HasForeignKey(d => d.CodigoDispositivo);
        }
    }
}
