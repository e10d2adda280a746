/*
 * Developer-only chat command that builds a Twitch sub event from its arguments and passes it to
 * TwitchEventHandler.HandleSub. The count, tier, months, recipient, type and viewer are read in a
 * fixed order, and later rules overwrite the sub type chosen by earlier ones.
 */
using System;
using System.Linq;
using UnityEngine;
using GameNetcodeStuff;
using HarmonyLib;
using TwitchChatAPI;
using TwitchChatAPI.Objects;
using TwitchChatAPI.Enums;
using com.github.valrovia.MonsterHotkeys.Extensions;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours;
using com.github.valrovia.MonsterHotkeys.Twitch.Managers;

namespace com.github.valrovia.MonsterHotkeys.Twitch.ChatCommands.Commands.Developer
{
    internal class DevSubCommand : TwitchCommand
    {
        public override string Name => "devsub";
        public override bool EnabledByDefault => true;
        public override bool EnableConfigs => false;

        public override void Execute(TwitchMessage twitchMessage, string[] args)
        {
            if (!twitchMessage.User.IsDeveloper())
            {
                return;
            }

            var parsedArgs = ParsedArgs.Parse(args);

            var count = parsedArgs.GetPositionalInt(0, 1);
            var tier = SubTier.Tier1;
            var type = SubType.Regular;

            // Defaults from positionals
            var tierStr = parsedArgs.GetPositional(1, "1");

            // Overrides by name
            if (parsedArgs.TryGetInt("count", out var c1)) count = c1;
            // "amount" is read after "count" and wins when both are given; the zero check below
            // applies to whichever value remains.
            if (parsedArgs.TryGetInt("amount", out var c2)) count = c2;
            
            if (count <= 0)
            {
                return;
            }

            // Type precedence, lowest to highest, is count, then months, then recipient, then an
            // explicit type. For example, count=1 months=3 recipient=a gives Regular, then Resub,
            // then GiftSub.
            type = count > 1 ? SubType.MassGift : SubType.Regular;

            if (parsedArgs.TryGet("tier", out var tStr)) tierStr = tStr;

            // The tier text comes from position 1 or a named "tier". It is tried as a SubTier
            // first and as a plain integer second; if both fail, the tier stays Tier1.
            if (Enum.TryParse(tierStr, out SubTier parsedTier))
            {
                tier = parsedTier;
            }
            else if (int.TryParse(tierStr, out var tierVal))
            {
                try { tier = (SubTier)tierVal; } catch { }
            }

            // Months logic
            var months = parsedArgs.GetInt("months", 1);

            if (months > 1)
            {
                type = SubType.Resub;
            }

            // Gift logic
            var recipient = parsedArgs.Get("recipient", "");

            if (count == 1 && !string.IsNullOrWhiteSpace(recipient))
            {
                type = SubType.GiftSub;
            }

            // Explicit type override
            if (parsedArgs.TryGet("type", out var typeStr))
            {
                // A type name that doesn't parse is ignored, and the type from the rules above is
                // kept.
                if (Enum.TryParse(typeStr, out SubType parsedType))
                {
                    type = parsedType;
                }
            }

            var viewer = twitchMessage.User;

            // Unlike DevSpawnCommand, a named viewer that can't be found on Twitch cancels the
            // command silently instead of crediting the raw name.
            if (parsedArgs.TryGet("viewer", out var viewerUsernameOverride))
            {
                viewerUsernameOverride = ParseUsername(viewerUsernameOverride);

                if (API.TryGetUserByUsername(viewerUsernameOverride, out var twitchUserOverride))
                {
                    viewer = twitchUserOverride;
                }
                else
                {
                    return;
                }
            }

            // Message is left empty and the tags are copied from the triggering chat message.
            // GiftCount holds the count even when the type ends up Regular or Resub.
            var twitchSubEvent = new TwitchSubEvent
            {
                Channel = twitchMessage.Channel,
                User = viewer,
                Message = "",
                Tags = twitchMessage.Tags,
                Type = type,
                Tier = tier,
                CumulativeMonths = months,
                RecipientUser = recipient,
                GiftCount = count
            };

            TwitchEventHandler.HandleSub(twitchSubEvent);
        }
    }
}
