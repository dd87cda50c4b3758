/*
 * RandomIdle marked SharedBetweenAnimators, so one instance serves all animators that use this
 * controller.
 */
using WelviDex.Extensions;
using UnityEngine;

[SharedBetweenAnimators]
public class MedvinRandomIdle : RandomIdle
{

}
