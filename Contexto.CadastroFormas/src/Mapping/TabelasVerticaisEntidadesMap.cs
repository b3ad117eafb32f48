/*
 * Maps TabelasVerticaisEntidades onto the TABELAS_VERTICAIS table in the Firebird schema, setting
 * only the key and the column names. No lengths, required flags or relationships are configured.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class TabelasVerticaisEntidadesMap : EntityTypeConfiguration<TabelasVerticaisEntidades>
    {
        public TabelasVerticaisEntidadesMap()
        {
            // No generation option is set for Codigo, so Entity Framework's conventions for the
            // property's type decide whether the database generates it.
            this.HasKey(t => t.Codigo);

            this.ToTable("TABELAS_VERTICAIS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoTipo).HasColumnName("CODIGO_TIPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.PermiteFormas).HasColumnName("PERMITE_FORMAS");
        }
    }
}
