/*
 * Maps the Dispositivos entity onto the DISPOSITIVOS table in the Firebird schema for Entity
 * Framework 6. It declares size and requirement rules for the text columns. It then binds each
 * property to its column name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class DispositivosMap : EntityTypeConfiguration<Dispositivos>
    {
        /// <summary>
        /// Codigo uses DatabaseGeneratedOption.None, so EF writes the Codigo already set on the
        /// entity in each INSERT. The database does not generate it, so callers must assign a
        /// unique value before saving.
        /// </summary>
        public DispositivosMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(t => t.NumeroSerie)
                .HasMaxLength(64);

            // Apagado and StatusIgnicao are required, fixed-length columns holding exactly one
            // character.
            Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.StatusIgnicao)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            ToTable("DISPOSITIVOS", "Firebird");

            Property(t => t.Codigo)
                .HasColumnName("CODIGO");

            Property(t => t.NumeroSerie)
                .HasColumnName("NUMERO_SERIE");

            Property(t => t.Apagado)
                .HasColumnName("APAGADO");

            Property(t => t.StatusIgnicao)
                .HasColumnName("STATUS_IGNICAO");

            // CODIGOTIPODISPOSITIVO has no underscores, unlike the other column names, so the name
            // must match the table exactly.
            Property(t => t.CodigoTipoDispositivo)
                .HasColumnName("CODIGOTIPODISPOSITIVO");

            Property(t => t.Conectado)
                .HasColumnName("CONECTADO");
        }
    }
}
