/*
 * Maps LinhaEnlace to the LINHAS_ENLACES table under the schema name Firebird. The class is
 * internal, so only code in the same assembly can register it with a model builder.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.Mapping
{
    internal class LinhaEnlaceMap : EntityTypeConfiguration<LinhaEnlace>
    {
        public LinhaEnlaceMap()
        {
            HasKey(t => t.Codigo);
            // CODIGO is generated by the database on insert, and EF reads it back into Codigo
            // after saving.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            ToTable("LINHAS_ENLACES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Ativo).HasColumnName("ATIVO");
            // Both group entity codes are mapped as plain columns; no navigation or foreign key
            // relationship is set up for them.
            Property(t => t.CodigoGrupoEntidadeIni).HasColumnName("CODIGOGRUPOENTIDADEINI");
            Property(t => t.CodigoGrupoEntidadeFim).HasColumnName("CODIGOGRUPOENTIDADEFIM");
            Property(t => t.DistanciaTotal).HasColumnName("DISTANCIATOTAL");
            Property(t => t.CodigoLinha).HasColumnName("CODIGOLINHA");
            Property(t => t.Plataforma).HasColumnName("PLATAFORMA");
            // The Guid property is stored in IDENTIFICADOR_GUID, not in a column named after the
            // property.
            Property(t => t.Guid).HasColumnName("IDENTIFICADOR_GUID");
        }
    }
}
