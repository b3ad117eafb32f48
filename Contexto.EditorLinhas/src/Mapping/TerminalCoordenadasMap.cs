using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Read from VIEW_TERMINAIS_COORDENADAS. EF identifies rows by CODIGO, so view rows sharing a
    /// CODIGO would collapse into one entity.
    /// </summary>
    public class TerminalCoordenadasMap : EntityTypeConfiguration<TerminalCoordenadas>
    {
        public TerminalCoordenadasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VIEW_TERMINAIS_COORDENADAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // Here CodigoGrupoEntidade maps to CODIGOGRUPO, and further down CodigoTipoTabela maps
            // to TIPO_TABELA. The names differ from their columns.
            this.Property(t => t.CodigoGrupoEntidade).HasColumnName("CODIGOGRUPO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
            this.Property(t => t.Tipo).HasColumnName("TIPO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.CentroLatitude).HasColumnName("CENTROLATITUDE");
            this.Property(t => t.CentroLongitude).HasColumnName("CENTROLONGITUDE");
            this.Property(t => t.Raio).HasColumnName("RAIO");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.CodigoTipoTabela).HasColumnName("TIPO_TABELA");
        }
    }
}
