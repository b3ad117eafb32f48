/*
 * Maps AssistenteOpConfig onto OP_ASSIST_CONFIG; it is the parent that AssistenteOpConfigAplicacao
 * rows point to, and that relationship is configured on the child side.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades;

namespace Contexto.Controle.Mapping
{
    public class AssistenteOpConfigMap : EntityTypeConfiguration<AssistenteOpConfig>
    {
        /// <summary>
        /// The database assigns Codigo on insert and EF reads it back after SaveChanges, so
        /// AssistenteOpConfigAplicacao rows added with a Config reference in the same save receive
        /// the new key.
        /// </summary>
        public AssistenteOpConfigMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
                      

            // Table & Column Mappings
            this.ToTable("OP_ASSIST_CONFIG", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.CodigoMacro).HasColumnName("CODIGO_MACRO");
            this.Property(t => t.CrcMacro).HasColumnName("CRC_MACRO");
            this.Property(t => t.VersaoMacro).HasColumnName("VERSAO_MACRO");
            this.Property(t => t.CodigoAppInicial).HasColumnName("CODIGO_APP_INICIAL");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            // The property is DataCriacao but the column is DATA_INSERCAO, so the property name
            // and the column name differ.
            this.Property(t => t.DataCriacao).HasColumnName("DATA_INSERCAO");
            this.Property(t => t.DataAlteracao).HasColumnName("DATA_ALTERACAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
