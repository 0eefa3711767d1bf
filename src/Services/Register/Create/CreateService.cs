/*
 * Placeholder for a registration creation service with no behaviour yet.
 */
namespace DranoLia.Services.Register.Create
{
    class CreateService
    {
        public CreateService()
        {

        }
    }
}
