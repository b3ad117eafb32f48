/*
 * Maps app session records to FISCOLAPP_SESSOES in the Firebird schema, with one column for each
 * property. No relationships or required flags are set, so whether each column can be null comes
 * from the property type.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades.FiscolApp;

namespace Contexto.DemandaTarefa.Mapping
{
    public class FiscolAppSessoesMap : EntityTypeConfiguration<FiscolAppSessao>
    {
        public FiscolAppSessoesMap()
        {
            HasKey(t => t.Codigo);

            // The database assigns Codigo on insert and EF reads it back afterwards.
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("FISCOLAPP_SESSOES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            Property(t => t.Token).HasColumnName("TOKEN");            
            Property(t => t.DataHoraLogin).HasColumnName("DATA_HORA_LOGIN");
            Property(t => t.DataHoraLogout).HasColumnName("DATA_HORA_LOGOUT");
            Property(t => t.DataHoraUltimoAcesso).HasColumnName("DATA_HORA_ULTIMO_ACESSO");
            Property(t => t.VersaoApp).HasColumnName("VERSAO_APP");
            Property(t => t.CodigoDispositivo).HasColumnName("CODIGO_DISPOSITIVO");
            // Every column name here is the property name in upper case with underscores between
            // words, so renaming a property or a column means changing this line too.
            Property(t => t.RegistrationId).HasColumnName("REGISTRATION_ID");
        }
    }
}
