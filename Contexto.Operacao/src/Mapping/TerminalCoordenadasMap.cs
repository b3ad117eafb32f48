/*
 * Maps TerminalCoordenadas to VIEW_TERMINAIS_COORDENADAS in the Firebird schema, keyed by CODIGO
 * with no relationships. Point coordinates, a centre and radius, a colour, a sequence and type
 * codes are mapped as flat columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
    public class TerminalCoordenadasMap : EntityTypeConfiguration<TerminalCoordenadas>
    {
        public TerminalCoordenadasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Identity tells EF that the database supplies CODIGO, so EF leaves it out of inserts.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VIEW_TERMINAIS_COORDENADAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoGrupoEntidade maps CODIGOGRUPO here. In ProjetosTerminaisMap the same property
            // name maps CODIGO_GRUPO_ENTIDADE, so the column cannot be inferred from the property.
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
            // CodigoTipoTabela maps TIPO_TABELA, while Tipo above maps the separate TIPO column.
            this.Property(t => t.CodigoTipoTabela).HasColumnName("TIPO_TABELA");
        }
    }
}
