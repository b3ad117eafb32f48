/*
 * Maps EmpresaConfigTipoReferencia onto EMPRESAS_CONFIG_TP_REFERENCIAS in the Firebird schema as a
 * link row between an EmpresaConfiguracao and a TipoReferencia. Both relationships are required,
 * and each side exposes the inverse collection EmpresasConfigTiposReferencias. The foreign keys
 * are held in CodigoEmpresaConfig and CodigoTipoReferencia.
 */
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class EmpresaConfigTipoReferenciaMap : EntityTypeConfiguration<EmpresaConfigTipoReferencia>
    {
        public EmpresaConfigTipoReferenciaMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // The database assigns Codigo on insert, and EF reads it back after saving.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("EMPRESAS_CONFIG_TP_REFERENCIAS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoEmpresaConfig).HasColumnName("CODIGO_EMPRESA_CONFIG");
            Property(t => t.CodigoTipoReferencia).HasColumnName("CODIGO_TIPO_REFERENCIA");
            // Tipo is a plain column alongside the two foreign keys, and it takes part in no
            // relationship.
            Property(t => t.Tipo).HasColumnName("TIPO");

            // Relationships
            this.HasRequired(t => t.EmpresaConfiguracao)
                .WithMany(t => t.EmpresasConfigTiposReferencias)
                .HasForeignKey(d => d.CodigoEmpresaConfig);

            // Relationships
            this.HasRequired(t => t.TipoReferencia)
                .WithMany(t => t.EmpresasConfigTiposReferencias)
                .HasForeignKey(d => d.CodigoTipoReferencia);
        }
    }
}
