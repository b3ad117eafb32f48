/*
 * Maps the EmpresaMapa entity to table EMPRESAS_MAPA with Codigo as a database-generated key and
 * CodigoEmpresa, Tipo and Chave bound to their upper-case columns; none gets length or required
 * facets, so conventions decide those.
 */
using InfraEstrutura.Geral;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
	public class EmpresasMapasMap : EntityTypeConfiguration<Entidades.EmpresaMapa>
	{
		public EmpresasMapasMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

			// Table & Column Mappings
			this.ToTable("EMPRESAS_MAPA", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
			this.Property(t => t.Tipo).HasColumnName("TIPO");
			this.Property(t => t.Chave).HasColumnName("CHAVE");
		}
	}
}
