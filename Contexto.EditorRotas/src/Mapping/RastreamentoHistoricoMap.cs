/*
 * Maps RastreamentoHistorico onto table RASTREAMENTO_HISTORICO in schema Firebird; each row pairs
 * a vehicle code and DataHora with latitude, longitude and speed, keyed by a database-generated
 * Codigo.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorRotas.Mapping
{
	public class RastreamentoHistoricoMap: EntityTypeConfiguration<Entidades.RastreamentoHistorico>
	{
		public RastreamentoHistoricoMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);	
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			// Table & Column Mappings
			this.ToTable("RASTREAMENTO_HISTORICO", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			// CodigoVeiculo is a plain column; this map sets up no relationship to another entity.
			this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
			this.Property(t => t.DataHora).HasColumnName("DATAHORA");
			this.Property(t => t.Latitude).HasColumnName("LATITUDE");
			this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
			this.Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
		}
	}

}
