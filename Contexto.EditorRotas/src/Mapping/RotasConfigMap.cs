/*
 * Maps RotasConfig onto table ROTAS_CONFIG in schema Firebird: rows of efficiency, layer, grid
 * paging and map style settings, tagged with a company code and keyed by a generated Codigo.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorRotas.Mapping
{
	public class RotasConfigMap: EntityTypeConfiguration<Entidades.RotasConfig>
	{
		public RotasConfigMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);	
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			// Table & Column Mappings
			this.ToTable("ROTAS_CONFIG", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			// These columns use underscores, such as CODIGO_EMPRESA, while PeriodoVisita and
			// Periodos use CODIGOEMPRESA; take names from the target table, not from sibling maps.
			this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
			this.Property(t => t.EficienciaSetor).HasColumnName("EFICIENCIA_SETOR");
			this.Property(t => t.EficienciaOperacao).HasColumnName("EFICIENCIA_OPERACAO");
			this.Property(t => t.CamadasVisualizacao).HasColumnName("CAMADAS_VISUALIZACAO");
			this.Property(t => t.PaginacaoGrid).HasColumnName("PAGINACAO_GRID");
			this.Property(t => t.StyleMapa).HasColumnName("STYLE_MAPA");
		}
	}

}
