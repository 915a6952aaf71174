namespace Com.Services.SoundService.Controllers
{
}
